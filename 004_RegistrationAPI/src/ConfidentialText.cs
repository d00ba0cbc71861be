using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;

namespace Registration.API
{
  /// <summary>
  /// Provides encryption and manipulation of confidential text resources.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{ToString}")]
  public sealed class ConfidentialText : IEquatable<ConfidentialText>, ICloneable
  {
    #region Statics

    [NonSerialized]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private const int RijndaelBlockSize = 128;

    [NonSerialized]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static byte[] rijndaelKey = null;

    [NonSerialized]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static byte[] rijndaelVector = null;

    /// <summary>
    /// Key and vector are each built lazily from a fixed Guid. ToByteArray yields 16 bytes, so the
    /// key is 128 bits and the vector matches the 128-bit block size.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static byte[] RijndaelKey
    {
      get
      {
        if (rijndaelKey == null)
        {
          Guid k = new Guid("{351020D7-2BCB-4749-A883-A9E3B222DB85}");
          rijndaelKey = k.ToByteArray();
        }

        return rijndaelKey;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static byte[] RijndaelVector
    {
      get
      {
        if (rijndaelVector == null)
        {
          Guid k = new Guid("{91AC7148-2B81-46ee-95F1-3156AC053042}");
          rijndaelVector = k.ToByteArray();
        }

        return rijndaelVector;
      }
    }


    /// <summary>
    /// Each transform is created on first use and then reused by every instance and call.
    /// </summary>
    private static ICryptoTransform static_Encrypt_Encryptor = null;
    private static Rijndael static_Encrypt_Rijndael = null;

    private static ICryptoTransform static_Decrypt_Decryptor = null;
    private static Rijndael static_Decrypt_Rijndael = null;

    #endregion

    private ConfidentialText(string Text, bool Confidential, int Capacity)
      : this()
    {
      // Null text becomes empty, and surrounding whitespace is dropped.
      this.Text = (Text ?? "").Trim();
      // Zero or negative capacity falls back to 65535.
      if (Capacity <= 0) this.Capacity = ushort.MaxValue;
      else this.Capacity = (ushort)Capacity;
      // The field is set directly, not through the property, so the text is taken to be already in
      // the stated state and no conversion runs.
      this.confidential = Confidential;
    }

    private ConfidentialText()
    {
    }

    /// <summary>
    /// Gets the capacity or maximum length of the <see cref="Text"/> property value.
    /// <para>Default value: <see cref="ushort.MaxValue"/></para>
    /// </summary>
    public ushort Capacity { get; private set; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool confidential = false;

    /// <summary>
    /// Gets or sets whether the <see cref="Text"/> property value must be encrypted surrounding this class.
    /// </summary>
    public bool Confidential
    {
      get
      {
        return this.confidential;
      }
      set
      {
        // Changing the flag converts Text in place: true encrypts it, false decrypts it. Nothing
        // runs when the flag is unchanged or Text is empty, which keeps Encrypt and Decrypt from
        // throwing on empty input.
        if (this.confidential == value) return;
        this.confidential = value;
        if (string.IsNullOrEmpty(this.Text)) return;
        this.Text = (this.confidential) ? (this.Encrypt(Text)) : (this.Decrypt(this.Text));
      }
    }

    /// <summary>
    /// Gets the if <see cref="Confidential"/> property is TRUE, this property contains an encrypted text.
    /// Is case the property is FALSE, this property contains an unsecure text.
    /// <para>Default value: (empty)</para>
    /// </summary>
    public string Text { get; private set; }


    private void OnError(Exception ex)
    {
      // The exception is rethrown, so Encrypt and Decrypt never return a value after a failure and
      // callers see the exception.
      Debug.WriteLine(ex.ToString());
      throw ex;
    }


    /// <summary>
    /// Creates a new object from a possible confidential text definition.
    /// </summary>
    /// <param name="Text">
    /// The text to initialize the object.
    /// </param>
    /// <param name="Confidential">
    /// <para>If TRUE, <paramref name="Text"/> parameter will be encrypted.</para>
    /// <para>If FALSE, <paramref name="Text"/> will be normalized as safe text.</para>
    /// </param>
    /// <param name="Capacity">
    /// The maximum length of <see cref="Text"/> property value.
    /// </param>
    /// <returns>
    /// Returns a new object.
    /// </returns>
    public static ConfidentialText FromSecure(string Text, bool Confidential, ushort Capacity)
    {
      // The text is marked as already encrypted; passing false then decrypts it, and passing true
      // leaves it as given.
      ConfidentialText value = new ConfidentialText(Text, true, Capacity);
      value.Confidential = Confidential;
      return value;
    }

    /// <summary>
    /// Creates a new object from uncertain origin text.
    /// </summary>
    /// <param name="Text">
    /// The text to initialize the object.
    /// </param>
    /// <param name="Confidential">
    /// <para>If TRUE, <paramref name="Text"/> parameter will be encrypted.</para>
    /// <para>If FALSE, <paramref name="Text"/> parameter will be normalized.</para>
    /// </param>
    /// <param name="Capacity"></param>
    /// The maximum length of <see cref="Text"/> property value.
    /// <returns>
    /// Returns a new object.
    /// </returns>
    public static ConfidentialText FromInsecure(string Text, bool Confidential, ushort Capacity)
    {
      // The text is marked as plain; passing true then encrypts it.
      ConfidentialText value = new ConfidentialText(Text, false, Capacity);
      value.Confidential = Confidential;
      return value;
    }

    object ICloneable.Clone()
    {
      return this.Clone();
    }

    /// <summary>
    /// Determines whether the current value represents the same object and data of another one.
    /// </summary>
    /// <param name="obj">
    /// The <see cref="ConfidentialText"/> to compare to this one.
    /// </param>
    /// <returns>
    /// Returns TRUE whether both objects are equals, otherwise returns FALSE.
    /// </returns>
    /// <remarks>
    /// The comparison is always evaluated through the decrypted value of both instances.
    /// </remarks>
    public bool Equals(ConfidentialText obj)
    {
      // A null operand counts as equal to an instance with empty Text.
      if (object.ReferenceEquals(obj, null)) return string.IsNullOrEmpty(this.Text);
      // In the same state the stored strings are compared directly. This works for ciphertext
      // because key and vector are fixed, so equal plaintext always gives equal ciphertext.
      if (this.Confidential == obj.Confidential) return this.Text == obj.Text;

      bool equals = false;

      // In mixed states only a clone of the encrypted side is decrypted, so neither operand
      // changes. The recursive call then takes the same-state branch.
      if (this.Confidential)
      {
        ConfidentialText other = this.Clone();
        other.Confidential = false;
        equals = other.Equals(obj);
      }
      else if (obj.Confidential)
      {
        ConfidentialText other = obj.Clone();
        other.Confidential = false;
        equals = other.Equals(this);
      }

      return equals;
    }

    /// <summary>
    /// Determines whether this instance and another specified object have the same value.
    /// </summary>
    /// <param name="obj">
    /// The object to compare to this instance.
    /// </param>
    /// <returns>
    /// Returns TRUE when the <paramref name="obj"/> parameter is not null and its value is the same of this instance,
    /// otherwise, returns FALSE.
    /// </returns>
    public override bool Equals(object obj)
    {
      if (obj == null) return string.IsNullOrEmpty(this.Text);
      return this.Equals(obj as ConfidentialText);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// <para>Returns a hash code for the current object.</para>
    /// </summary>
    /// <returns>
    /// Returns the hash code for the current object.
    /// </returns>
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// Gets the unsecure string valuef of this instance.
    /// </summary>
    /// <returns>
    /// Returns the current <see cref="Text"/> string value.
    /// </returns>
    public override string ToString()
    {
      return this.Text;
    }

    /// <summary>
    /// Encrypts a text with the default ConfidentialText's encryption engine.
    /// </summary>
    /// <param name="Text">
    /// The original text to encrypt.
    /// </param>
    /// <returns>
    /// Returns the text encrypted with Rijndael algorithm.
    /// </returns>
    private string Encrypt(string Text)
    {
      string encryptedText = null;
      try
      {
        // Empty input throws, and OnError rethrows it.
        if (string.IsNullOrEmpty(Text)) throw new ArgumentNullException("Text");
        // Plaintext is trimmed before encryption and Decrypt trims its result, so leading and
        // trailing whitespace never round-trips.
        Text = Text.Trim();

        if (ConfidentialText.static_Encrypt_Rijndael == null)
        {
          ConfidentialText.static_Encrypt_Rijndael = Rijndael.Create();
          ConfidentialText.static_Encrypt_Rijndael.BlockSize = RijndaelBlockSize;
        }
        if (ConfidentialText.static_Encrypt_Encryptor == null) ConfidentialText.static_Encrypt_Encryptor = ConfidentialText.static_Encrypt_Rijndael.CreateEncryptor(RijndaelKey, RijndaelVector);

        byte[] Encrypted = null;
        using (MemoryStream stream = new MemoryStream())
        {
          using (CryptoStream cryStream = new CryptoStream(stream, ConfidentialText.static_Encrypt_Encryptor, CryptoStreamMode.Write))
          {
            using (StreamWriter sWriter = new StreamWriter(cryStream))
            {
              sWriter.Write(Text);
              // Closing the writer flushes into the CryptoStream, and closing that writes the
              // final padded block. ToArray has to come after both, or the last block is missing.
              sWriter.Close();
            }
            cryStream.Close();
          }
          Encrypted = stream.ToArray();
          stream.Close();
        }

        // The output is Base64 on one line. For example, 20 bytes of text pad to 32 bytes, which
        // gives 44 characters.
        if (Encrypted != null) encryptedText = Convert.ToBase64String(Encrypted, Base64FormattingOptions.None);
        encryptedText = (encryptedText ?? "").Trim();
      }
      catch (Exception e)
      {
        this.OnError(e);
      }

      return encryptedText;
    }
    
    /// <summary>
    /// Decrypts a text previusly encrypted with the default ConfidentialText's encryption engine (<see cref="Encrypt(string)"/>).
    /// </summary>
    /// <param name="Text">
    /// The encrypted text to decrypt.
    /// </param>
    /// <returns>
    /// Returns the original decrypted text.
    /// </returns>
    private string Decrypt(string Text)
    {
      string decryptedText = null;
      try
      {
        if (string.IsNullOrEmpty(Text)) throw new ArgumentNullException("Text");
        Text = Text.Trim();

        if (ConfidentialText.static_Decrypt_Rijndael == null)
        {
          ConfidentialText.static_Decrypt_Rijndael = Rijndael.Create();
          ConfidentialText.static_Decrypt_Rijndael.BlockSize = RijndaelBlockSize;
        }
        if (ConfidentialText.static_Decrypt_Decryptor == null) ConfidentialText.static_Decrypt_Decryptor = ConfidentialText.static_Decrypt_Rijndael.CreateDecryptor(RijndaelKey, RijndaelVector);

        // Invalid Base64 throws FormatException and a wrong key or padding throws
        // CryptographicException; OnError rethrows both.
        byte[] Encrypted = Convert.FromBase64String(Text);
        using (MemoryStream stream = new MemoryStream(Encrypted))
        {
          using (CryptoStream cryStream = new CryptoStream(stream, ConfidentialText.static_Decrypt_Decryptor, CryptoStreamMode.Read))
          {
            using (StreamReader sReader = new StreamReader(cryStream))
            {
              decryptedText = sReader.ReadToEnd();
              sReader.Close();
            }
            cryStream.Close();
          }
          stream.Close();
        }

        decryptedText = (decryptedText ?? "").Trim();
      }
      catch (Exception e)
      {
        this.OnError(e);
      }

      return decryptedText;
    }

    /// <summary>
    /// Creates a copy of this instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy an instance of this instance.
    /// </returns>
    public ConfidentialText Clone()
    {
      ConfidentialText clone = new ConfidentialText();
      // Fields are copied directly so that cloning never encrypts or decrypts.
      clone.confidential = this.confidential;
      clone.Text = this.Text;
      clone.Capacity = this.Capacity;
      return clone;
    }

    /// <summary>
    /// Determines whether two specified instance of <see cref="ConfidentialText"/> have the same value evaluating its decrypted values.
    /// </summary>
    /// <param name="A">
    /// The first <see cref="ConfidentialText"/>,
    /// </param>
    /// <param name="B">
    /// The second <see cref="ConfidentialText"/>,
    /// </param>
    /// <returns>
    /// Returns TRUE whether the values of each property <see cref="ConfidentialText.Text"/> have an equivalent value. See remarks.
    /// </returns>
    /// <remarks>
    /// Two instances are the same evaluating its Text property values: property "Text" equal.
    /// </remarks>
    public static bool operator ==(ConfidentialText A, ConfidentialText B)
    {
      // When the left side is null, the result is true if the right side is null or has empty
      // Text, so null == an empty instance is true.
      if (object.ReferenceEquals(A, null)) return (object.ReferenceEquals(B, null) || B.Equals(null));
      return A.Equals(B);
    }

    /// <summary>
    /// Determines whether two specified instances of <see cref="ConfidentialText"/> have not the same value evaluating its decrypted values.
    /// </summary>
    /// <param name="A">
    /// The first <see cref="ConfidentialText"/> object,
    /// </param>
    /// <param name="B">
    /// The second <see cref="ConfidentialText"/> object,
    /// </param>
    /// <returns>
    /// Returns TRUE whether the values of each property <see cref="ConfidentialText.Text"/> have different values. See remarks.
    /// </returns>
    /// <remarks>
    /// Two instances are the same evaluating its Text property values: property "Text" equal.
    /// </remarks>
    public static bool operator !=(ConfidentialText A, ConfidentialText B)
    {
      if (object.ReferenceEquals(A, null)) return !object.ReferenceEquals(B, null) && !B.Equals(null);
      return !A.Equals(B);
    }
    
    /// <summary>
    /// Determines whether a specific object is null or empty.
    /// </summary>
    /// <param name="Text"></param>
    /// <returns>
    /// Returns TRUE if the <paramref name="Text"/> parameter is NULL or its <see cref="ConfidentialText.Text"/> property is empty.
    /// </returns>
    public static bool IsNullOrEmpty(ConfidentialText Text)
    {
      // The cast makes the comparison use the custom == operator, so an instance with empty Text
      // also counts as null here.
      return Text == (ConfidentialText)null || string.IsNullOrEmpty(Text.Text);
    }
  }

}
