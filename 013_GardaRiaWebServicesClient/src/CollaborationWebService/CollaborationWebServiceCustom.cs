namespace GardaRia.Web.Services.Client.CollaborationWebService
{
    // GetSignaturesArgs
    internal class GetSignaturesArgs
    {
        /// <summary>
        /// Defines an implicit conversion between <see cref="GetSignaturesArgsEx"/> and <see cref="GetSignaturesArgs"/>.
        /// </summary>
        public static implicit operator GetSignaturesArgs(GetSignaturesArgsEx value)
        {
            // Both operators keep the Casting type arguments in Ex-then-plain order, so each pair
            // shares one Casting instance. Cast goes from the Ex form to this type, and being
            // implicit, an Ex object can be passed wherever these args are expected.
            return Casting<GetSignaturesArgsEx, GetSignaturesArgs>.Default.Cast(value);
        }
        /// <summary>
        /// Defines an explicit conversion between <see cref="GetSignaturesArgs"/> and <see cref="GetSignaturesArgsEx"/>.
        /// </summary>
        public static explicit operator GetSignaturesArgsEx(GetSignaturesArgs value)
        {
            // CastEx is the reverse direction, kept explicit so the Ex form is produced only on
            // request.
            return Casting<GetSignaturesArgsEx, GetSignaturesArgs>.Default.CastEx(value);
        }
    }
    // GetSignaturesResult
    internal class GetSignaturesResult
    {
        /// <summary>
        /// Defines an explicit conversion between <see cref="GetSignaturesResultEx"/> and <see cref="GetSignaturesResult"/>.
        /// </summary>
        public static explicit operator GetSignaturesResult(GetSignaturesResultEx value)
        {
            // Results invert the args rule. Ex to plain needs a cast, while plain converts
            // implicitly.
            return Casting<GetSignaturesResultEx, GetSignaturesResult>.Default.Cast(value);
        }
        /// <summary>
        /// Defines an implicit conversion between <see cref="GetSignaturesResult"/> and <see cref="GetSignaturesResultEx"/>.
        /// </summary>
        public static implicit operator GetSignaturesResultEx(GetSignaturesResult value)
        {
            // A service result can be assigned straight to an Ex variable.
            return Casting<GetSignaturesResultEx, GetSignaturesResult>.Default.CastEx(value);
        }
    }
    // SetSignaturesArgs
    internal class SetSignaturesArgs
    {
        /// <summary>
        /// Defines an implicit conversion between <see cref="SetSignaturesArgsEx"/> and <see cref="SetSignaturesArgs"/>.
        /// </summary>
        public static implicit operator SetSignaturesArgs(SetSignaturesArgsEx value)
        {
            // Same pattern as GetSignaturesArgs.
            return Casting<SetSignaturesArgsEx, SetSignaturesArgs>.Default.Cast(value);
        }
        /// <summary>
        /// Defines an explicit conversion between <see cref="SetSignaturesArgs"/> and <see cref="SetSignaturesArgsEx"/>.
        /// </summary>
        public static explicit operator SetSignaturesArgsEx(SetSignaturesArgs value)
        {
            return Casting<SetSignaturesArgsEx, SetSignaturesArgs>.Default.CastEx(value);
        }
    }
    // SetSignaturesResult
    internal class SetSignaturesResult
    {
        /// <summary>
        /// Defines an explicit conversion between <see cref="SetSignaturesResultEx"/> and <see cref="SetSignaturesResult"/>.
        /// </summary>
        public static explicit operator SetSignaturesResult(SetSignaturesResultEx value)
        {
            // Same pattern as GetSignaturesResult.
            return Casting<SetSignaturesResultEx, SetSignaturesResult>.Default.Cast(value);
        }
        /// <summary>
        /// Defines an implicit conversion between <see cref="SetSignaturesResult"/> and <see cref="SetSignaturesResultEx"/>.
        /// </summary>
        public static implicit operator SetSignaturesResultEx(SetSignaturesResult value)
        {
            return Casting<SetSignaturesResultEx, SetSignaturesResult>.Default.CastEx(value);
        }
    }
}
