/*
 * Gives every element type of IElementVisitorManager an empty Visit, so a subclass overrides only
 * the kinds it handles and the rest are ignored. The constructor stores a delegate taking T, and
 * the protected Reciever method hands a value to it, which gives overridden Visit methods one way
 * to pass a result out.
 */
using QuariVia.Data;

namespace AlriTia.Proxies
{
    /// <summary>
    /// <seealso cref="ElementVisitorManager"/>
    /// </summary>
    /// <typeparam name="T">Тип объекта, с которым элемент взаимодействует</typeparam>
    public class ElementVisitorManagerTemplate<T>:IElementVisitorManager
    {
        #region Fields
        #endregion

        #region Props

        #endregion

        #region Ctor
        /// <summary>
        /// Calls the delegate stored by the constructor. The constructor does not check it for
        /// null, so a null delegate only shows up here, as a NullReferenceException on the first
        /// call.
        /// </summary>
        protected virtual void Reciever(T actions)
        {
            reciever.Invoke(actions);
        }

        /// <summary>
        /// Protected, so only a subclass can supply the delegate and create an instance.
        /// </summary>
        protected ElementVisitorManagerTemplate(System.Action<T> recieverMethod)
        {
            reciever = recieverMethod;
        }
        #endregion

        #region Public metods
        #endregion

        #region Private metods & Event handlers
        #endregion

        #region IElementVisitorManager Members
        private readonly System.Action<T> reciever;

        /// <summary>
        /// Empty by default; each Visit overload below does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void Visit(EmailClass element)
        {
        }

        public virtual void Visit(BaseDocumentClass element)
        {
        }

        public virtual void Visit(MeetingClass element)
        {
        }

        public virtual void Visit(TagClass element)
        {
        }

        public virtual void Visit(ContactClass element)
        {
        }


        public virtual void Visit(ThinContactClass element)
        {
        }

        public virtual void Visit(CommentClass element)
        {
        }
        public virtual void Visit(NotificationClass notificationClass)
        {
        }

        public virtual void Visit(SubDiscussionClass element)
        {
        }

        public virtual void Visit(TaskClass element)
        {
        }


        public virtual void Visit(CategoryClass categoryClass)
        {

        }
        #endregion
    }
}
