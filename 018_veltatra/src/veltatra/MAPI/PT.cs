using System;

namespace veltatra.MAPI
{
    /// <summary>MAPI property types (low word of a property tag); the short names are the aliases 006 uses.</summary>
    public enum PT
    {
        PT_UNSPECIFIED = 0x0000, PT_NULL = 0x0001, PT_I2 = 0x0002, PT_LONG = 0x0003, PT_R4 = 0x0004, PT_DOUBLE = 0x0005,
        PT_CURRENCY = 0x0006, PT_APPTIME = 0x0007, PT_ERROR = 0x000A, PT_BOOLEAN = 0x000B, PT_OBJECT = 0x000D, PT_I8 = 0x0014,
        PT_STRING8 = 0x001E, PT_UNICODE = 0x001F, PT_SYSTIME = 0x0040, PT_CLSID = 0x0048, PT_SVREID = 0x00FB,
        PT_SRESTRICTION = 0x00FD, PT_ACTIONS = 0x00FE, PT_BINARY = 0x0102,
        PT_MV_I2 = 0x1002, PT_MV_LONG = 0x1003, PT_MV_R4 = 0x1004, PT_MV_DOUBLE = 0x1005, PT_MV_STRING8 = 0x101E,
        PT_MV_UNICODE = 0x101F, PT_MV_CLSID = 0x1048, PT_MV_BINARY = 0x1102,
        I4 = PT_LONG, LONG = PT_LONG, Long = PT_LONG, BOOLEAN = PT_BOOLEAN, Boolean = PT_BOOLEAN, BINARY = PT_BINARY, Binary = PT_BINARY,
        UNICODE = PT_UNICODE, Unicode = PT_UNICODE, STRING8 = PT_STRING8, String = PT_STRING8, SYSTIME = PT_SYSTIME, SysTime = PT_SYSTIME,
        DOUBLE = PT_DOUBLE, Double = PT_DOUBLE, Object = PT_OBJECT, MV_UNICODE = PT_MV_UNICODE,
    }

    /// <summary>Describes a PIDTAG member: its PR_ name, its property type and a short text.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class PidDscAttribute : Attribute
    {
        public string PR;
        public PT T;
        public string Text;
    }
}
