using System.Runtime.Serialization;

namespace QuariVia.Drivers
{

    /// <summary>
    /// Use to resolve names/object from within another LiveBox work
    /// i.e. using this interface instance with AD driver, it can use another
    /// LiveBox AD driver can resolve the names
    /// </summary>
    public interface ILiveBoxExternalDriverResolver
    {
        /// <summary>
        /// Resolve full name by account name
        /// </summary>
        Data.IContact ResolveName(string contactName);

        /// <summary>
        /// Resolve account name by full name
        /// </summary>
        string ResolveName(QuariVia.Data.IContact contact);


        /// <summary>
        /// Throws or returns the object for the id, while TryResolveObject reports failure through
        /// its bool result instead.
        /// </summary>
        T ResolveObject<T>(long id);

        /// <summary>
        /// Returns false when the id cannot be resolved; obj is then not meaningful.
        /// </summary>
        bool TryResolveObject<T>(long id, out T obj);

        /// <summary>
        /// Credentials required for reconnecting
        /// Should work when logged on a LiveBox contexts via a network near by
        /// and therefore might not be avialble at all times
        /// </summary>
        ISerializable GetCredentials();
    }



}
