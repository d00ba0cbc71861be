using System;
using System.Diagnostics;

namespace Talnenor.Server.API
{
    /// <summary>
	/// Class providing helper functions for serialization.
	/// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Gets the value assigned with the specified name, converts it to the 
        /// specified type, and returns it.
        /// </summary>
        /// <typeparam name="T">The type of the value to be retrieved.</typeparam>
        /// <param name="info">The SerializationInfo that contains the serialized value.</param>
        /// <param name="name">The name of the value.</param>
        /// <returns>The serialized property, if it exists and if it is of the same type as T; otherwise, typeof(T) default value.</returns>
        public static T GetValue<T>(System.Runtime.Serialization.SerializationInfo info, string name)
        {
            // A null info or empty name yields default(T) without throwing.
            if (info == null || string.IsNullOrEmpty(name)) return default(T);
            try
            {
                // A missing name raises SerializationException and yields default(T). A stored
                // value that cannot be converted to T raises other exceptions, which propagate.
                return (T)info.GetValue(name, typeof(T));
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                Debug.WriteLine(ex.Message, ex.GetType().FullName);
                return default(T);
            }
        }

        /// <summary>
        /// Serializes the specified object.
        /// </summary>
        /// <typeparam name="T">The type of the object to be serialized.</typeparam>
        /// <param name="obj">The object that has to be serialized.</param>
        /// <returns></returns>
        public static byte[] Serialize<T>(T obj) where T : class
        {
            // Null throws here, while Deserialize returns null for null or empty data.
            if (ReferenceEquals(obj, null)) throw new ArgumentNullException("obj");
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();                
                bf.Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Deserialized the specified array of bytes to an object of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the desired deserialized object.</typeparam>
        /// <param name="data">The data that should be deserialized.</param>
        /// <returns></returns>
        public static T Deserialize<T>(byte[] data) where T : class
        {
            if (data != null && data.Length > 0)
            {
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data, false))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // Only types passing IsAllowed can be materialized. Any other type raises
                    // SerializationException, which is not caught here.
                    bf.Binder = new RestrictedBinder(typeof(T).Assembly);
                    // A payload of some other allowed type gives null through "as" instead of
                    // throwing.
                    return bf.Deserialize(stream) as T;
                }
            }
            else return default(T);
        }

        /// <summary>
        /// Binder that only resolves types from the expected assemblies and basic framework types.
        /// </summary>
        private sealed class RestrictedBinder : System.Runtime.Serialization.SerializationBinder
        {
            private readonly System.Reflection.Assembly allowed;

            public RestrictedBinder(System.Reflection.Assembly allowed)
            {
                this.allowed = allowed;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false, an unresolvable name gives null and is rejected with
                // the same exception as a disallowed type.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new System.Runtime.Serialization.SerializationException("Type not allowed: " + typeName);
                return type;
            }

            private bool IsAllowed(Type type)
            {
                // Arrays are judged by element type, recursively: int[][] checks int[], then int.
                if (type.IsArray) return IsAllowed(type.GetElementType());
                // Every generic argument must pass before the open definition is checked.
                // List<Guid> passes through Guid and then List<>. Dictionary<string, X> fails if X
                // comes from any other assembly.
                if (type.IsGenericType)
                {
                    foreach (Type arg in type.GetGenericArguments())
                        if (!IsAllowed(arg)) return false;
                    type = type.GetGenericTypeDefinition();
                }
                // Types from T's assembly or from this helper's assembly are accepted without
                // further checks.
                if (type.Assembly == allowed || type.Assembly == typeof(SerializationHelper).Assembly) return true;
                // Uri is not in the core library assembly, so it is admitted before the assembly
                // test below.
                if (type == typeof(Uri)) return true;
                if (type.Assembly != typeof(object).Assembly) return false;
                // Nullable<> matches because generic types were reduced to their definition above.
                // The namespace test admits any core-library type in System.Collections.Generic,
                // comparers included.
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)
                    || type == typeof(DateTimeOffset) || type == typeof(Nullable<>)
                    || type.Namespace == "System.Collections.Generic";
            }
        }
    }
}
