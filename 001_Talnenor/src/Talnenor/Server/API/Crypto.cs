using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;

namespace Talnenor.Server.API
{
    /// <summary>
    /// This class provides encrypt/decrypt functionality using a shared secret.
    /// </summary>
    public class Crypto
    {
        #region ++ Static Members ++

        /// <summary>
        /// Keys used to increase encryption strength.
        /// </summary>
        private static SortedList<byte, byte[]> Keys = new SortedList<byte, byte[]>() {
            { 0x00, System.Text.Encoding.UTF8.GetBytes("SALT_PLACEHOLDER") }
        };

        #endregion

		#region ++ Public Static Encrypt/Decrypt ++
		
		/// <summary>
		/// Encrypts the specified string using AES (Rijndael managed) and a Shared Secret.
		/// </summary>
		/// <param name="plainText">The plain text that has to be encrypted.</param>
		/// <param name="sharedSecret">The shared secret used to encrypt the string.</param>
		/// <returns>An encrypted array of bytes.</returns>
		public static byte[] EncryptStringAES(string plainText, string sharedSecret) 
		{
			return EncryptStringAES(plainText, sharedSecret, null);
		}

		/// <summary>
		/// Encrypts the specified string using AES (Rijndael managed) and a Shared Secret.
		/// </summary>
		/// <param name="plainText">The plain text that has to be encrypted.</param>
		/// <param name="sharedSecret">The shared secret used to encrypt the string.</param>
        /// <param name="Timeout">The time validity interval. Only valid for the shared secret being used.</param>
        /// <returns>An encrypted array of bytes.</returns>
		/// <exception cref="ArgumentNullException">When the sharedSecret is null.</exception>
        public static byte[] EncryptStringAES(string plainText, string sharedSecret, DateTime? Timeout)
        {
            if (string.IsNullOrEmpty(plainText)) return new byte[0];
            if (string.IsNullOrEmpty(sharedSecret)) throw new ArgumentNullException("sharedSecret");
            byte[] cipherWithTimeout = null;
			RijndaelManaged symAlg = null;
            try
			{
                // Next(1, Keys.Count) returns a value from 1 up to Keys.Count - 1, or exactly 1
                // when both bounds are equal. With the single entry, Next(1, 1) gives 1, so
                // position 0 and key byte 0x00 are chosen. The chosen byte is a key of the list,
                // not a position, and it is what the decryptor reads back.
                byte secretIndex = Keys.Keys[new Random(DateTime.UtcNow.Millisecond).Next(1, Keys.Count) - 1];
                byte[] salt = Keys[secretIndex];

                // Key and IV come from one derived byte stream: the key first, then the IV.
                // DecryptStringAES must draw them in the same order and sizes, or it derives
                // different values from the same secret and salt.
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, salt);	// Generate a key from a shared secret with keysize based on AES keysize.
				symAlg = new RijndaelManaged();
				// With RijndaelManaged defaults, KeySize 256 gives 32 key bytes and BlockSize 128
				// gives 16 IV bytes.
				symAlg.Key = key.GetBytes(symAlg.KeySize / 8);
				symAlg.IV = key.GetBytes(symAlg.BlockSize / 8);
				ICryptoTransform encryptor = symAlg.CreateEncryptor(symAlg.Key, symAlg.IV);   // Create an encryptor to perform the stream transform.
				using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
				{
                    // The salt selector is written in the clear, before the CryptoStream wraps the
                    // buffer. The output layout is [selector byte][cipher blocks], and decryption
                    // reads this byte first.
                    ms.WriteByte(secretIndex);
					// Closing the writer also closes the CryptoStream, which writes the final
					// padded block. ToArray below runs after that and still works on a closed
					// MemoryStream.
					using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))	// Create objects used to encrypt the data.
					{
						using (System.IO.StreamWriter sw = new System.IO.StreamWriter(cs))
						{
                            if (Timeout != null)
                            {
                                // ToBinary packs ticks and Kind into a long, and
                                // Convert.ToString(long, 16) gives its two's-complement hex.
                                // Padding to 16 digits keeps the prefix fixed-width, for example
                                // 0x1F becomes "000000000000001F". Plain text that itself begins
                                // with 16 hex digits and a comma is read back as a timeout.
                                string time = Convert.ToString(Timeout.Value.ToBinary(), 16).ToUpper().PadLeft(16, '0');
                                sw.Write(time+',');
                            }
							sw.Write(plainText);	// Write all data to the stream.
						}
					}
                    cipherWithTimeout = ms.ToArray();
				}
			}
            catch (Exception cEx)
            {
                // Any failure is swallowed, and the method then returns null. That differs from
                // the empty array returned for empty input.
                Debug.WriteLine(cEx.Message, cEx.GetType().FullName);
            }
			finally 
            {
               if (symAlg != null) symAlg.Clear();
            }
            return cipherWithTimeout;
		}

        /// <summary>
        /// Decrypts a specified array of bytes given a specified shared secret.
        /// </summary>
        /// <param name="cipherBin">The encrypted stream of data.</param>
        /// <param name="sharedSecret">The shared secret need to decrypt the specified stream.</param>
        /// <returns></returns>
        public static string DecryptStringAES(byte[] cipherBin, string sharedSecret)
        {
            DateTime? Timeout;
            string _Text = DecryptStringAES(cipherBin, sharedSecret, out Timeout);
            // Text is withheld only when the current UTC time is more than one day past Timeout. A
            // Timeout of 10:00 is still accepted until 10:00 the next day. The DateTime comparison
            // uses ticks only and ignores Kind.
            if (Timeout != null && DateTime.UtcNow >= Timeout.Value && (DateTime.UtcNow - Timeout.Value).TotalDays > 1) return null;
            else return _Text;
        }

        /// <summary>
        /// Decrypts a specified array of bytes given a specified shared secret.
        /// </summary>
        /// <param name="cipherBin">The encrypted stream of data.</param>
        /// <param name="sharedSecret">The shared secret need to decrypt the specified stream.</param>
        /// <param name="Timeout">The time validity interval. Only returned when the shared secret being used is valid for a timeout interval.</param>
		/// <returns></returns>
		public static string DecryptStringAES(byte[] cipherBin, string sharedSecret, out DateTime? Timeout) 
		{
            // The out parameter must be assigned before the early returns below.
            Timeout = null;
            // A null array, or one holding only the selector byte, yields an empty string rather
            // than null.
            if (cipherBin == null || cipherBin.Length <= 1) return "";
            if (string.IsNullOrEmpty(sharedSecret)) throw new ArgumentNullException("sharedSecret");

            RijndaelManaged symAlg = null;
			string plainText = null;
			try
			{
                byte[] cipher = cipherBin;
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(cipher))
                {
                    // A selector byte missing from Keys makes the lookup throw, which the catch
                    // below turns into a null result.
                    byte secretIndex = (byte)ms.ReadByte();
                    byte[] salt = Keys[secretIndex];
                    Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, salt);            // Generate a key from a shared secret with keysize based on AES keysize.
                    symAlg = new RijndaelManaged();
                    symAlg.Key = key.GetBytes(symAlg.KeySize / 8);
                    symAlg.IV = key.GetBytes(symAlg.BlockSize / 8);

                    ICryptoTransform decryptor = symAlg.CreateDecryptor(symAlg.Key, symAlg.IV);  // Create a decryptor to perform the stream transform.
                    // Create the streams used for decryption.
                    using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                    {
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(cs))
                        {                            
                            // A wrong secret or altered data usually fails here on padding and
                            // also ends in a null result.
                            string _Data = sr.ReadToEnd();
                            // A length over 17 requires at least one character after the 16 digits
                            // and the comma. Singleline lets the text after the comma span
                            // newlines, and IgnoreCase also accepts lowercase hex.
                            if (_Data.Length > 17 && System.Text.RegularExpressions.Regex.IsMatch(_Data, @"^[0-9A-F]{16}\,.+", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline))
                            {
                                // A 16-digit value with the high bit set parses back as a negative
                                // long, which restores the exact ToBinary output.
                                long _Timeout = Convert.ToInt64(_Data.Substring(0, 16), 16);
                                // Skips the 16 hex digits and the comma separator.
                                plainText = _Data.Substring(17);
                                Timeout = DateTime.FromBinary(_Timeout);
                            }
                            else plainText = _Data;
                        }
                    }
                }
			} 
			catch(Exception cEx) 
			{
               Debug.WriteLine(cEx.Message, cEx.GetType().FullName);
			}
			finally 
			{	
                if (symAlg != null) symAlg.Clear();
			}
			return plainText;
		}

		#endregion
	}
}
