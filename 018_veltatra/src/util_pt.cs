internal static partial class util_pt {
    /// <summary>
    /// Keeps only the low 16 bits and casts them to PT. For example, 0x8001101F gives 0x101F. The
    /// cast does not check that the result is a defined PT member.
    /// </summary>
    public static veltatra.MAPI.PT LOWORD(uint ulValue) {
        return (veltatra.MAPI.PT)(ulValue & 0xFFFF);
    }

    /// <summary>
    /// Under the default unchecked context, the cast to uint keeps the bit pattern. A tag with the
    /// high bit set is negative as an int, and it still yields the same low half.
    /// </summary>
    public static veltatra.MAPI.PT ToMAPIPT(int tag) {
        return LOWORD((uint)tag);
    }

    /// <summary>
    /// Only the low half is tested. A tag such as 0x10000003, where bit 0x1000 is set only in the
    /// high half, returns false.
    /// </summary>
    public static bool IsMultiValue(uint ulTag) {
        // A type in the low half with the multi-value flag 0x1000 set counts as multi-valued, so
        // for tag 0x8001101F the result is true.
        if (((uint)LOWORD(ulTag) & 0x1000) != 0) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Shifts the low half away. For example, 0x8001101F gives 0x8001.
    /// </summary>
    public static uint HIWORD(uint ulValue) {
        return ulValue >> 16;
    }

    /// <summary>
    /// The high part is shifted left 16 bits and ORed with the low part, so MAKEULONG(0x001F,
    /// 0x8001) gives 0x8001001F. The low part is not masked, so callers must keep it within 16 bits
    /// or it overlaps the high half.
    /// </summary>
    public static uint MAKEULONG(uint low, uint high) {
        return (high << 16) | low;
    }

    /// <summary>
    /// The type goes in the low half and the relative value in the high half. For example, a PT of
    /// 0x1F with relative 0x8001 gives 0x8001001F.
    /// </summary>
    public static uint RELATIVEPROPTAG(veltatra.MAPI.PT pt, int relative) {
        return MAKEULONG((uint)pt, (uint)relative);
    }

    /// <summary>
    /// Writes decimal numbers, not hex, joined by "; ". For example, {1, -2, 3} gives "1; -2; 3". A
    /// null or empty collection returns null.
    /// </summary>
    private static object BinToHex(System.Collections.Generic.ICollection<short> value) {
        short number = 0;

        if (value != null && value.Count > 0) {
            string tmp = string.Empty;
            foreach (short i in value) {

                number = i;

                // Each number's text is non-empty, so tmp is empty only before the first item. The
                // separator therefore never leads the string.
                if (tmp.Length > 0) {
                    tmp += "; ";
                } else {
                    tmp = string.Empty;
                }
                tmp += number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return tmp;
        }

        return null;
    }

    private static object BinToHex(System.Collections.Generic.ICollection<int> value) {
        int number = 0;

        if (value != null && value.Count > 0) {
            string tmp = string.Empty;
            foreach (int i in value) {

                number = i;

                if (tmp.Length > 0) {
                    tmp += "; ";
                } else {
                    tmp = string.Empty;
                }
                tmp += number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return tmp;
        }

        return null;
    }

    /// <summary>
    /// InvariantCulture fixes the decimal point, so {1.5, 2} gives "1.5; 2" whatever the thread's
    /// locale.
    /// </summary>
    private static object BinToHex(System.Collections.Generic.ICollection<float> value) {
        float number = 0;

        if (value != null && value.Count > 0) {
            string tmp = string.Empty;
            foreach (float i in value) {

                number = i;

                if (tmp.Length > 0) {
                    tmp += "; ";
                } else {
                    tmp = string.Empty;
                }
                tmp += number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return tmp;
        }

        return null;
    }

    private static object BinToHex(System.Collections.Generic.ICollection<double> value) {
        double number = 0;

        if (value != null && value.Count > 0) {
            string tmp = string.Empty;
            foreach (double i in value) {

                number = i;

                if (tmp.Length > 0) {
                    tmp += "; ";
                } else {
                    tmp = string.Empty;
                }
                tmp += number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return tmp;
        }

        return null;
    }

    /// <summary>
    /// Skips null and empty entries and joins the rest with CRLF. For example, {"a", null, "b"}
    /// gives "a\r\nb". A collection holding only empty entries returns "" rather than null.
    /// </summary>
    private static object BinToHex(System.Collections.Generic.ICollection<string> value) {
        string text = null;

        if (value != null && value.Count > 0) {
            string tmp = string.Empty;
            foreach (string i in value) {

                if (string.IsNullOrEmpty(text = i)) {
                    continue;
                }

                if (tmp.Length > 0) {
                    tmp += "\r\n";
                } else {
                    tmp = string.Empty;
                }
                tmp += text;
            }

            return tmp;
        }

        return null;
    }

    /// <summary>
    /// Each element goes through `as byte[]`, so an element of another type reaches ClsidToHex as
    /// null. Entries where ClsidToHex returns null are dropped, and the rest are joined with CRLF.
    /// </summary>
    private static object MvClsidToHex(System.Collections.Generic.ICollection<object> value) {
        if (value != null && value.Count > 0) {
            string tmp = string.Empty;
            object byteToHex_result;

            foreach (object i in value) {
                if ((byteToHex_result = ClsidToHex(i as byte[])) == null) {
                    continue;
                }

                if (tmp.Length > 0) {
                    tmp += "\r\n";
                } else {
                    tmp = string.Empty;
                }
                // The explicit cast requires every non-null ClsidToHex result to be a string.
                tmp += (string)byteToHex_result;
            }

            return tmp;
        }

        return null;
    }

    /// <summary>
    /// propTag is discarded. type is passed on as the tag, and only its low half picks the
    /// conversion.
    /// </summary>
    public static object GetRealPropertyValue(object value, uint propTag, uint type) {
        return GetRealPropertyValue(value, type);
    }

    public static object GetRealPropertyValue(object value, uint propTag) {
        veltatra.MAPI.PT prop_type = ToMAPIPT((int)propTag);

        // PT_ERROR is checked before the switch, so an error value becomes an Int32 code.
        // Convert.ToInt32 turns null into 0 and throws on input it cannot convert.
        if (prop_type != veltatra.MAPI.PT.PT_ERROR) {
            switch (prop_type) {
                case veltatra.MAPI.PT.PT_BINARY:
                    return BinaryToHex(value as byte[]);
                case veltatra.MAPI.PT.PT_MV_BINARY:
                    return MvBinaryToHex(value as object[]);
            }
        } else {
            return System.Convert.ToInt32(value);
        }

        // Types other than binary and multi-valued binary fall through here with the full tag.
        // ConvertPropertyValue masks it again itself.
        return ConvertPropertyValue(value, propTag);
    }

    /// <summary>
    /// The input must be a three-element array of values, sizes and types. Any other length, or
    /// null, yields an empty list. An element that is not of the expected array type becomes null
    /// through `as`, and then nothing is added.
    /// </summary>
    public static System.Collections.Generic.IList<object> ParsingMAPIMVData(object[] a_mapiObject) {
        System.Collections.Generic.List<object> retVal = new System.Collections.Generic.List<object>();

        if (a_mapiObject != null) {
            switch (a_mapiObject.Length) {
                case 3: {
                    ParsingMAPIMVData(retVal, a_mapiObject[0] as object[], a_mapiObject[1] as uint[], a_mapiObject[2] as uint[]);
                }
                    break;
            }
        }

        return retVal;
    }

    private static void ParsingMAPIMVData(System.Collections.Generic.ICollection<object> a_cnl_data, System.Collections.Generic.IList<object> a_il_value, System.Collections.Generic.IList<uint> a_il_cbSize, System.Collections.Generic.IList<uint> a_il_Type) {
        if (a_il_value != null && a_il_cbSize != null) {

            int value_count = a_il_value.Count;
            int max_count = value_count;
            // If the value and size counts differ, nothing is added and no error is raised. The
            // type list is not checked, so it must hold at least as many items as the value list.
            if (value_count == a_il_cbSize.Count) {
                for (int i = 0; i < max_count; i ++) {
                    // Arguments are passed as (value, cbSize, type), so the size lands in
                    // propTag, which is ignored, and the item type lands in type, which picks the
                    // conversion.
                    a_cnl_data.Add(util_pt.GetRealPropertyValue(a_il_value[i], a_il_cbSize[i], a_il_Type[i]));
                }
            }
        }
    }

    /// <summary>
    /// Single-valued numbers go through Convert, which throws on input it cannot convert. Strings
    /// go through `as`, so a non-string becomes null. SYSTIME passes through unchanged, and any
    /// unlisted type returns null.
    /// </summary>
    private static object ConvertPropertyValue(object value, uint type) {
        veltatra.MAPI.PT prop_type = ToMAPIPT((int)type);

        switch (prop_type) {
            case veltatra.MAPI.PT.PT_BOOLEAN:
                return System.Convert.ToBoolean(value);
            case veltatra.MAPI.PT.PT_STRING8:
                return value as string;
            case veltatra.MAPI.PT.PT_UNICODE:
                return value as string;
            case veltatra.MAPI.PT.PT_SYSTIME:
                return value;
            case veltatra.MAPI.PT.PT_CLSID:
                return ClsidToHex(value as byte[]);
            case veltatra.MAPI.PT.PT_MV_I2:
                // A short[] matches the ICollection<short> overload. An array of another element
                // type becomes null here, so the result is null.
                return BinToHex(value as short[]);
            case veltatra.MAPI.PT.PT_MV_LONG:
                return BinToHex(value as int[]);
            case veltatra.MAPI.PT.PT_MV_R4:
                return BinToHex(value as float[]);
            case veltatra.MAPI.PT.PT_MV_DOUBLE:
                return BinToHex(value as double[]);
            case veltatra.MAPI.PT.PT_MV_STRING8:
                return BinToHex(value as string[]);
            case veltatra.MAPI.PT.PT_MV_UNICODE:
                return BinToHex(value as string[]);
            case veltatra.MAPI.PT.PT_MV_CLSID:
                return MvClsidToHex(value as object[]);
            case veltatra.MAPI.PT.PT_DOUBLE:
                return System.Convert.ToDouble(value);
            case veltatra.MAPI.PT.PT_R4:
                return System.Convert.ToSingle(value);
            case veltatra.MAPI.PT.PT_I2:
                return System.Convert.ToInt16(value);
            case veltatra.MAPI.PT.PT_I8:
                return System.Convert.ToInt64(value);
            case veltatra.MAPI.PT.PT_LONG:
                return System.Convert.ToInt32(value);
            default:
                return null;
        }
    }

    /// <summary>
    /// Works like MvClsidToHex but uses BinaryToHex on each element. If every element is skipped,
    /// the result is "" rather than null.
    /// </summary>
    private static object MvBinaryToHex(System.Collections.Generic.ICollection<object> value) {
        if (value != null && value.Count > 0) {
            string tmp = string.Empty;
            object byteToHex_result;

            foreach (object i in value) {

                if ((byteToHex_result = BinaryToHex(i as byte[])) == null) {
                    continue;
                }

                if (tmp.Length > 0) {
                    tmp += "\r\n";
                } else {
                    tmp = string.Empty;
                }
                tmp += (string)byteToHex_result;
            }

            return tmp;
        }

        return null;
    }

    public static string GetHexString(byte[] barValues) {
        if (barValues != null && barValues.Length > 0) {
            object value;
            // A zero status counts as success. Any other status, or a null output, returns null.
            if (veltatra.MAPI.MAPISUPPORT.Session.Support.BinToHex(barValues, out value) == 0u) {
                // The cast requires the support call to produce a string.
                if (value != null)
                    return (string)value;
            }
        }

        return null;
    }
}
