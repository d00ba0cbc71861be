/*
 * Builds random passwords from a fixed character table using a cryptographic random generator.
 * NewPassword picks a length, then draws table positions through NextRandom. It rejects draws that
 * sit next to the previous pick in the table or that repeat a character already used. NextRandom
 * turns four random bytes into an unbiased integer by rejection sampling.
 */
using System;
using System.Security.Cryptography;


namespace Registration.API
{
    
    public static class Settings
    {
        #region PASSWORD FUNCTION
        
        private static readonly Char[] PasswordCharacters=("3467890QWeERtTyYuUioPaASdFgGhHKZXCVbBnNmM").ToCharArray();
        
        public static String NewPassword()
        {
            String Result="";

            using (RandomNumberGenerator Rand=new RNGCryptoServiceProvider())
            {
                // The upper bound is exclusive, so the length is 6 to 11.
                int Length=NextRandom(Rand, 6, 12);

                Nullable<Int32> LastIndex=null;
                    
                while (Result.Length<Length)
                {
                    // Positions are 1-based, hence the NextIndex-1 when indexing the table.
                    int NextIndex=NextRandom(Rand, 1, PasswordCharacters.Length);

                    if (LastIndex == null )
                    {
                        LastIndex=NextIndex;
                        
                        Result+=PasswordCharacters[NextIndex-1].ToString();
                    }
                    else if (NextIndex<=LastIndex-2 || NextIndex>=LastIndex+2) 
                    {
                        String Character=PasswordCharacters[NextIndex-1].ToString();
                        
                        // The Contains check also rejects repeats of the first character, which
                        // was added unchecked.
                        if(Result.Contains(Character)) continue;
                        
                        LastIndex=NextIndex;
                        
                        Result+=Character;
                    }
                }
            }
            
            return Result;
        }
        
        /// <summary>
        /// Returns a value in [Minimum, Maximum). Equal bounds make Range zero, and the modulo then
        /// throws DivideByZeroException.
        /// </summary>
        private static Int32 NextRandom(RandomNumberGenerator Generator, Int32 Minimum, Int32 Maximum)
        {
            UInt32 Range=(UInt32)(Maximum-Minimum);
            // Limit is the largest multiple of Range that fits in a UInt32. For Range 6 it is
            // 4294967292, so the last four values are redrawn and every remainder stays equally
            // likely.
            UInt32 Limit=UInt32.MaxValue-(UInt32.MaxValue%Range);

            Byte[] Buffer=new Byte[4];
            UInt32 Value;

            do
            {
                Generator.GetBytes(Buffer);
                Value=BitConverter.ToUInt32(Buffer, 0);
            }
            while (Value>=Limit);

            return Minimum+(Int32)(Value%Range);
        }
        
        #endregion
    }
    
}
