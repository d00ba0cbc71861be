using System;

namespace Talnenor.Server.API
{
    /// <summary>
    /// Class that can be used to summarize the behavior of System.DBNull.
    /// The way this class works is by inheriting from IConvertible and returning default/DBNull values for different types.
    /// </summary>
    public sealed class DBNullEx : IConvertible
    {
        /// <summary>
        /// Default DBNullEx value.
        /// </summary>
        public static readonly DBNullEx Value = new DBNullEx();
        /// <summary>
        /// Value is the only instance, so reference comparison against DBNullEx.Value identifies
        /// it.
        /// </summary>
        private DBNullEx() { }  // Default internal constructor to avoid creating another instances. 
                                // Use DBNullEx.Value for equailty and other reasons.

        /// <inheritdoc />
        TypeCode IConvertible.GetTypeCode()
        {
            // Reporting TypeCode.DBNull lets code that switches on the type code treat this
            // instance like System.DBNull.
            return TypeCode.DBNull;
        }

        /// <inheritdoc />
        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            // This and the numeric conversions below return the type's default, so
            // Convert.ToBoolean, Convert.ToInt32 and similar calls on this instance yield false or
            // zero.
            return false;
        }

        /// <inheritdoc />
        byte IConvertible.ToByte(IFormatProvider provider)
        {
            return (byte)0;
        }

        /// <inheritdoc />
        char IConvertible.ToChar(IFormatProvider provider)
        {
            return (char)0;
        }

        /// <inheritdoc />
        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            // default(DateTime) has zero ticks and Kind Unspecified.
            return default(DateTime);
        }

        /// <inheritdoc />
        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return (decimal)0;
        }

        /// <inheritdoc />
        double IConvertible.ToDouble(IFormatProvider provider)
        {
            return (double)0.0;
        }

        /// <inheritdoc />
        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return (short)0;
        }

        /// <inheritdoc />
        int IConvertible.ToInt32(IFormatProvider provider)
        {
            return (int)0;
        }

        /// <inheritdoc />
        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return (long)0;
        }

        /// <inheritdoc />
        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            return (sbyte)0;
        }

        /// <inheritdoc />
        float IConvertible.ToSingle(IFormatProvider provider)
        {
            return (float)0.0;
        }

        /// <inheritdoc />
        string IConvertible.ToString(IFormatProvider provider)
        {
            // Returns null, not an empty string, so Convert.ToString on this instance yields null.
            return null;
        }

        /// <inheritdoc />
        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            return (ushort)0;
        }

        /// <inheritdoc />
        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            return (uint)0;
        }

        /// <inheritdoc />
        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            return (ulong)0;
        }

        /// <inheritdoc />
        object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            object value = null;
            // The check comes before the switch because Type.GetTypeCode(null) returns
            // TypeCode.Empty, which would otherwise fall silently into the default branch.
            if (ReferenceEquals(conversionType, null)) throw new ArgumentNullException("conversionType");
            // Type.GetTypeCode maps an enum to its underlying type's code.
            // ToType(typeof(DayOfWeek)) therefore returns a boxed int 0, not an enum value.
            switch (Type.GetTypeCode(conversionType))
            {
                case TypeCode.Boolean: value = ((IConvertible)DBNullEx.Value).ToBoolean(provider); break;
                case TypeCode.Char: value = ((IConvertible)DBNullEx.Value).ToChar(provider); break;
                case TypeCode.SByte: value = ((IConvertible)DBNullEx.Value).ToSByte(provider); break;
                case TypeCode.Byte: value = ((IConvertible)DBNullEx.Value).ToByte(provider); break;
                case TypeCode.Int16: value = ((IConvertible)DBNullEx.Value).ToInt16(provider); break;
                case TypeCode.UInt16: value = ((IConvertible)DBNullEx.Value).ToUInt16(provider); break;
                case TypeCode.Int32: value = ((IConvertible)DBNullEx.Value).ToInt32(provider); break;
                case TypeCode.UInt32: value = ((IConvertible)DBNullEx.Value).ToUInt32(provider); break;
                case TypeCode.Int64: value = ((IConvertible)DBNullEx.Value).ToInt64(provider); break;
                case TypeCode.UInt64: value = ((IConvertible)DBNullEx.Value).ToUInt64(provider); break;
                case TypeCode.Single: value = ((IConvertible)DBNullEx.Value).ToSingle(provider); break;
                case TypeCode.Double: value = ((IConvertible)DBNullEx.Value).ToDouble(provider); break;
                case TypeCode.Decimal: value = ((IConvertible)DBNullEx.Value).ToDecimal(provider); break;
                case TypeCode.DateTime: value = ((IConvertible)DBNullEx.Value).ToDateTime(provider); break;
                case TypeCode.String: value = ((IConvertible)DBNullEx.Value).ToString(provider); break;
                // Object, DBNull, Empty and every non-primitive target, including Nullable<int>,
                // get the singleton itself.
                default: value = DBNullEx.Value; break;
            }
            return value;
        }

        /// <summary>
        /// Defines an implicit conversion of an instance of DBNullEx to a System.DBNull.DBNull value.
        /// </summary>
        /// <param name="value">An instance of the DBNullEx class.</param>
        /// <returns>System.DBNull.DBNull value if is a DBNullEx instance.</returns>
        public static implicit operator System.DBNull(DBNullEx value)
        {
            // The argument is ignored, so even a null DBNullEx reference converts to
            // System.DBNull.Value.
            return System.DBNull.Value;
        }

        /// <summary>
        /// Defines an implicit conversion of an instance of a System.DBNull.DBNull value to a DBNullEx value.
        /// </summary>
        /// <param name="value">A System.DBNull.DBNull instance of the DBNullEx class.</param>
        /// <returns>DBNullEx value if is a System.DBNull.DBNull instance.</returns>
        public static implicit operator DBNullEx(System.DBNull value) { return DBNullEx.Value; }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that contains the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Sharing System.DBNull's hash keeps hashing consistent with Equals, which treats both
            // types as equal.
            return System.DBNull.Value.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object.</param>
        /// <returns>True if the specified System.Object is equal to the current System.Object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Null compares unequal through object.Equals. Any DBNullEx or System.DBNull instance
            // compares equal.
            if (obj == null) return base.Equals(obj);
            else return (obj is DBNullEx || obj is System.DBNull);
        }
    }
}
