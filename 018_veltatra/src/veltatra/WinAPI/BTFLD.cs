using System;
using System.Runtime.InteropServices;

namespace veltatra.WinAPI
{
    /// <summary>
    /// 비트 필드 유틸리티
    /// </summary>
    [ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1040:AvoidEmptyInterfaces")]
    public static class BTFLD
    {
        public const Int32 BIT_SIZE_BYTE = 8;

        public const Int32 BIT_SIZE_SHORT = 16;

        public const Int32 BIT_SIZE_INT = 32;

        public const Int32 BIT_SIZE_LONG = 64;

        /// <summary>
        /// 지정 숫자를 표현 하는 비트 크기 알려줍니다.
        /// </summary>
        public static Int32 SizeOf(Int16 pInput)
        {
            // 현재 사용 크기
            var size = 0;
            // Zero and one return at once, because the loop below stops at bit position two and
            // would give zero for an input of one.
            switch (pInput)
            {
                // zero이면 0           
                case 0:
                    size = 0;
                    return size;
                // one이면 1
                case 1:
                    size = 1;
                    return size;
            }
            // 음수
            if (pInput < 0)
            {
                // A negative value has its sign bit set, so it is reported as using the full 16
                // bits.
                size = BIT_SIZE_SHORT;
                return size;
            }
            // 2~15 양수
            for (var i = (BIT_SIZE_SHORT - 1); i > 1; i--)
            {
                // 추정 비트값.
                var bits = 1 << (i - 1);
                // 현재값이 비트 값과 같으면.
                if ((pInput & bits) == bits)
                {
                    size = i;
                    break;
                }
            }
            return size;
        }

        /// <summary>
        /// 지정 숫자를 표현 하는 비트 크기 알려줍니다.
        /// </summary>
        public static Int32 SizeOf(Byte pInput)
        {
            // 현재 사용 크기
            var size = 0;
            switch (pInput)
            {
                // zero이면 0           
                case 0:
                    size = 0;
                    return size;
                // one이면 1
                case 1:
                    size = 1;
                    return size;
            }
            // 2~7 양수
            for (var i = BIT_SIZE_BYTE; i > 1; i--)
            {
                // 추정 비트값.
                var bits = 1 << (i - 1);
                // 현재값이 비트 값과 같으면.
                if ((pInput & bits) == bits)
                {
                    size = i;
                    break;
                }
            }
            return size;
        }

        /// <summary>
        /// 지정 숫자를 표현 하는 비트 크기 알려줍니다.
        /// </summary>
        public static Int32 SizeOf(Int32 pInput)
        {
            // 현재 사용 크기
            var size = 0;
            switch (pInput)
            {
                // zero이면 0           
                case 0:
                    size = 0;
                    return size;
                // one이면 1
                case 1:
                    size = 1;
                    return size;
            }            
            // 음수
            if (pInput < 0)
            {
                // Negative Int32 values report the full 32 bits because the sign bit is set.
                size = BIT_SIZE_INT;
                return size;
            }
            // 2~31 양수
            for (var i = (BIT_SIZE_INT - 1); i > 1; i--)
            {
                // 추정 비트값.
                var bits = 1 << (i - 1);
                // 현재값이 비트 값과 같으면.
                if ((pInput & bits) == bits)
                {
                    size = i;
                    break;
                }
            }
            return size;
        }

        /// <summary>
        /// 지정 숫자를 표현 하는 비트 크기 알려줍니다.
        /// </summary>
        public static Int32 SizeOf(Int64 pInput)
        {            
            // 현재 사용 크기
            var size = 0;
            switch (pInput)
            {
                // zero이면 0           
                case 0:
                    size = 0;
                    return size;
                // one이면 1
                case 1:
                    size = 1;
                    return size;
            }            
            // 음수
            if (pInput < 0)
            {
                size = BIT_SIZE_LONG;
                return size;
            }
            // 2~63 양수
            for (var i = (BIT_SIZE_LONG - 1); i > 1; i--)
            {
                // 추정 비트값.
                var bits = (Int64)1 << (i - 1);
                // 현재값이 비트 값과 같으면.
                if ((pInput & bits) == bits)
                {
                    size = i;
                    break;
                }
            }
            return size;
        }

        /// <summary>
        /// 비트 앞 부분과 뒷부분을 붙여줍니다.
        /// </summary>
        /// <param name="pValueLow">비트 뒤에 자리할 32bits</param>
        /// <param name="pValueHigh">비트 앞에 자리할 32bits</param>
        /// <returns>64bits</returns>
        public static Int64 MakeLong(Int32 pValueLow, Int32 pValueHigh)
        {            
            // 큰값 0일경우 크기는 0으로 32비트의 크기가 변경된 값을 뿌려준다.
            if (pValueHigh == 0)
            {
                return (UInt32)pValueLow;
            }
            // 설정값의 비트 크기
            var size = SizeOf(pValueHigh);            
            // 설정할 앞의 두자리수만큼 왼쪽으로 밀어버린다.
            var hidword = (Int64)pValueHigh << BIT_SIZE_INT;
            // 뒤의 값을 붙여준다.
            return (Int64)(hidword | (UInt32)pValueLow);
        }

        /// <summary>
        /// 비트 앞 부분과 뒷부분을 붙여줍니다.
        /// </summary>
        /// <param name="pValueLow">비트 앞에 자리할 16bits</param>
        /// <param name="pValueHigh">비트 뒤에 자리할 16bits</param>
        public static Int32 MakeDword(Int16 pValueLow, Int16 pValueHigh)
        {
            // 큰값 0일경우 크기는 0으로 32비트의 크기가 변경된 값을 뿌려준다.
            if (pValueHigh == 0)
            {
                return (UInt16)pValueLow;
            }
            // 설정값의 비트 크기
            var size = SizeOf(pValueHigh);
            // 설정할 앞의 두자리수만큼 왼쪽으로 밀어버린다.
            var hidword = pValueHigh << BIT_SIZE_SHORT;
            // 뒤의 값을 붙여준다.
            return (Int32)(hidword | (UInt16)pValueLow);
        }

        /// <summary>
        /// 비트 앞 부분과 뒷부분을 붙여줍니다.
        /// </summary>
        /// <param name="pValueLow">비트 앞에 자리할 8bits</param>
        /// <param name="pValueHigh">비트 뒤에 자리할 8bits</param>
        public static Int16 MakeWord(Byte pValueLow, Byte pValueHigh)
        {
            // 큰값 0일경우 크기는 0으로 16비트의 크기가 변경된 값을 뿌려준다.
            if (pValueHigh == 0)
            {
                return pValueLow;
            }
            // 설정값의 비트 크기
            var size = SizeOf(pValueHigh);
            // 설정할 앞의 두자리수만큼 왼쪽으로 밀어버린다.
            var hidword = pValueHigh << BIT_SIZE_BYTE;
            // 뒤의 값을 붙여준다.
            return (Int16)(pValueLow | hidword);
        }

        /// <summary>
        /// 지정 DWORD의 상위 WORD값을 가져옵니다.
        /// </summary>
        /// <returns>WORD</returns>
        public static Int32 HiDword(Int64 pDWord)
        {
            // 이값은 그대로 
            var dodword = pDWord;
            // 하이비트 연산            
            return (Int32)(((UInt64)dodword >> BIT_SIZE_INT) & 0xFFFFFFFF);            
        }

        /// <summary>
        /// 지정 DWORD의 하위 WORD값을 가져옵니다.
        /// </summary>
        /// <returns>WORD</returns>
        public static Int32 LoDword(Int64 pDWord)
        {
            // 이값은 그대로
            var dodword = pDWord;
            // 로비트 연산
            return (Int32)(dodword);
        }

        /// <summary>
        /// 지정 DWORD의 상위 WORD값을 가져옵니다.
        /// </summary>
        /// <returns>WORD</returns>
        public static Int16 HiWord(Int32 pDWord)
        {
            // 이값은 그대로
            var dodword = pDWord;
            // 하이비트 연산            
            return (Int16)((dodword >> BIT_SIZE_SHORT) & 0xFFFF);
        }

        /// <summary>
        /// 지정 DWORD의 하위 WORD값을 가져옵니다.
        /// </summary>
        /// <returns>WORD</returns>
        public static Int16 LoWord(Int32 pDWord)
        {
            // 이값은 그대로
            var dodword = pDWord;
            // 로비트 연산
            return (Int16)(dodword);
        }

        /// <summary>
        /// 지정 DWORD의 상위 WORD값을 가져옵니다.
        /// </summary>
        /// <returns>WORD</returns>
        public static Int16 HiWord(UInt32 pDWord)
        {
            // The unsigned value is reinterpreted as Int32 bit for bit before the upper 16 bits
            // are taken.
            return HiWord((Int32)pDWord);
        }

        /// <summary>
        /// 지정 DWORD의 하위 WORD값을 가져옵니다.
        /// </summary>
        /// <returns>WORD</returns>
        public static Int16 LoWord(UInt32 pDWord)
        {
            return LoWord((Int32)pDWord);
        }

        /// <summary>
        /// 지정 DWORD의 상위 WORD값을 가져옵니다.
        /// </summary>
        /// <returns>WORD</returns>
        public static Int16 HiWord(IntPtr pDWord)
        {
            // ToInt32 throws an OverflowException on a 64-bit process when the pointer value does
            // not fit in 32 bits.
            return (Int16)((pDWord.ToInt32() >> BIT_SIZE_SHORT) & 0xFFFF);
        }

        /// <summary>
        /// 지정 DWORD의 하위 WORD값을 가져옵니다.
        /// </summary>
        /// <returns>WORD</returns>
        public static Int16 LoWord(IntPtr pDWord)
        {
            // The explicit cast to int also throws OverflowException on a 64-bit process for
            // values outside the Int32 range.
            return (Int16)((int)pDWord);
        }

        /// <summary>
        /// 지정 DWORD의 상위 WORD값을 가져옵니다.
        /// </summary>
        /// <returns>WORD</returns>
        public static Int16 HiWord(UIntPtr pDWord)
        {
            // ToUInt32 throws an OverflowException when the pointer value exceeds 32 bits.
            return (Int16)((int)HiWord(pDWord.ToUInt32()));
        }

        /// <summary>
        /// 지정 DWORD의 하위 WORD값을 가져옵니다.
        /// </summary>
        /// <returns>WORD</returns>
        public static Int16 LoWord(UIntPtr pDWord)
        {
            return (Int16)((int)LoWord(pDWord.ToUInt32()));
        }

        /// <summary>
        /// 지정 WORD의 상위 BYTE값을 가져옵니다.
        /// </summary>
        /// <returns>BYTE</returns>
        public static Byte HiByte(Int16 pWord)
        {
            // The shift keeps the sign of a negative word, and the mask keeps only the upper eight
            // bits.
            return (Byte)((pWord >> BIT_SIZE_BYTE) & 0xFF);
        }

        /// <summary>
        /// 지정 WORD의 하위 BYTE값을 가져옵니다.
        /// </summary>
        /// <returns>BYTE</returns>
        public static Byte LoByte(Int16 pWord)
        {
            return (Byte)(pWord);
        }
    }
}
