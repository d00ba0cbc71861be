/*
 * Wraps one notification read from a DataRow. The constructor copies the id, information item and
 * object ids, space ids, read flag, creation date and type from the row. The linked content, space
 * tag and sender name are fetched on first access through ElementsFactory.Instance and
 * General.Instance, then cached in their fields. Read and Caption are the only properties with
 * setters.
 */
using System;
using System.Data;
using Diagnostic;
using QuariVia.Extentions;
using QuariVia.Assistants;

namespace QuariVia.Data
{
    public class NotificationBase:IDisposable
    {
        #region Properties

        protected NotificationTypeENUM m_Type;
        protected Int64 m_InformationItemID;
        private Int64 m_InformationObjectID;
        protected Int64 m_SpaceItemID;
        protected Int64 m_SpaceObjectID;

        protected IContent m_Information;
        protected TagClass m_Space;
        protected DateTime m_When;
        protected bool m_Read;
        private Int64 m_ID;
        protected String m_Caption;
        private string m_Who;
        protected Int64 m_WhoID;

        #endregion

        public void Hide()
        {
            
        }

        #region Accessors

        private Int64 InformationItemID { get { return m_InformationItemID; } }
        /// <summary>
        /// Virtual so a derived notification can report a type other than the one stored from the
        /// row.
        /// </summary>
        public virtual NotificationTypeENUM Type{get {return m_Type;}}
        private Int64 InformationObjectID{get{return m_InformationObjectID;}}
        private Int64 SpaceItemID {get {return m_SpaceItemID;}}
        private Int64 SpaceObjectID {get {return m_SpaceObjectID;}}


        public IContent Information
        { 
            get 
            {
                if (m_Information == null)
                {
                    // The object id goes first and the item id second; the result is cached, so
                    // later reads return the same instance unless the factory returned null, in
                    // which case the next read asks again.
                    m_Information = ElementsFactory.Instance.GenerateElement(this.InformationObjectID, this.InformationItemID);
                }
                return m_Information;
            }
        }
        public TagClass Space
        {
            get 
            {
                if (m_Space == null)
                {
                    // Only the space item id is passed to build the tag, and the result is cached
                    // like Information.
                    m_Space = ElementsFactory.Instance.GenerateTag(this.SpaceItemID);
                }
                return m_Space;
            }
        }

        public DateTime When { get { return m_When; } }
        public bool Read { get { return m_Read; } set { m_Read = value; } }
        public Int64 ID { get { return m_ID; } }
        
        #endregion

        #region "CONSTRUCTOR"

        public NotificationBase(DataRow NotificationRow)
        {
            try
            {
                // Fields are filled in order, so if one extraction throws, the fields after it
                // keep their defaults (0, false, DateTime.MinValue) and the error goes to
                // Errors.OnError instead of stopping construction.
                m_ID                    = NotificationRow.ExtractInt64("id");
                m_InformationItemID     = NotificationRow.ExtractInt64("ItemID");
                m_InformationObjectID   = NotificationRow.ExtractInt64("ObjectID");
                m_SpaceItemID           = NotificationRow.ExtractInt64("SpaceItemID");
                m_SpaceObjectID         = NotificationRow.ExtractInt64("SpaceObjectID");
                m_Read                  = NotificationRow.ExtractBoolean("read");
                m_When                  = NotificationRow.ExtractDateTime("CreateDate");
                // The column is read as a number and cast, so a value with no matching enum member
                // still yields a NotificationTypeENUM without an exception.
                m_Type                  = (NotificationTypeENUM)NotificationRow.ExtractInt64("type");
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
            }
        }


        #endregion

        #region IDisposable Members

        public string Caption { get { return m_Caption; } set { m_Caption=value; } }

        public String Who
        {
            get 
            {
                if (m_Who == null)
                {
                    // The looked-up name is cached, so the contact lookup runs once per instance
                    // unless it returns null.
                    m_Who = General.Instance.GetContactName(WhoID);
                }
                return m_Who;
            }
        }

        public Int64 WhoID
        {
            get { return m_WhoID; }
        }

        #region

        /* Bool to determine if dispose has been used */
        private bool disposedValue = false; 
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposedValue)
                if (disposing)
            {}
            // Set whether or not disposing is true, so repeated calls to Dispose take the
            // already-disposed path.
            this.disposedValue = true;
        }
        
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Tells the garbage collector that no finalizer needs to run for this object.
            GC.SuppressFinalize(this);
        }
        #endregion

        #endregion
    }
}
