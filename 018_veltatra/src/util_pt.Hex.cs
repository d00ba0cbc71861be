internal static partial class util_pt {
    /// <summary>
    /// A 16-byte CLSID in registry form, e.g. "{00062008-0000-0000-C000-000000000046}"; null for
    /// anything that is not 16 bytes.
    /// </summary>
    private static object ClsidToHex(byte[] value) {
        if (value == null || value.Length != 16) {
            return null;
        }
        return new System.Guid(value).ToString("B").ToUpperInvariant();
    }

    /// <summary>
    /// Upper-case hex digits, two per byte with no separator; null for null.
    /// </summary>
    private static object BinaryToHex(byte[] value) {
        if (value == null) {
            return null;
        }
        return System.BitConverter.ToString(value).Replace("-", string.Empty);
    }
}
