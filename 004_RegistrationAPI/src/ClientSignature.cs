using System;

namespace Registration.API
{

  /// <summary>
  /// Provides an object stamp with several properties as date, signer, machine, etc.
  /// </summary>
  public sealed class ClientSignature
  {
    /// <summary>
    /// Creates a new ClientSignature object with the specified information.
    /// </summary>
    /// <param name="Client">The client name.</param>
    /// <param name="User">The user signer.</param>
    /// <param name="Version">The Product Version (Internal).</param>
    /// <returns>Returns a new ClientSignature object if all parameters are valid, otherwise returns NULL.</returns>
    public static ClientSignature CreateNew(string Client, string User, int Version)
    {
      if (string.IsNullOrEmpty(Client)) return null;
      if (string.IsNullOrEmpty(User)) return null;
      // A null return, not an exception, signals every rejected input; Version must be above 100.
      if (Version <= 100) return null;

      ClientSignature clsg = new ClientSignature();
      clsg.Date = DateTime.UtcNow;
      clsg.Client = Client;
      clsg.User = User;
      clsg.Version = Version;

      return clsg;
    }

    /// <summary>
    /// Gets the date when this object was created.
    /// </summary>
    public DateTime? Date { get; private set; }

    /// <summary>
    /// Gets the client name.
    /// </summary>
    public string Client { get; private set; }

    /// <summary>
    /// Gets the user name signer.
    /// </summary>
    public string User { get; private set; }

    /// <summary>
    /// Gets the Version (Internal) of this product.
    /// </summary>
    public int? Version { get; private set; }

    private ClientSignature()
    {
    }

    /// <summary>
    /// Gets an encrypted string of all property values.
    /// </summary>
    /// <returns>An encrypted string of all property values</returns>
    public string Sign()
    {
      System.Text.StringBuilder text = new System.Text.StringBuilder();
      // Date is written with ToBinary so FromSignature can restore it, Kind included, with
      // DateTime.FromBinary.
      text.Append(this.Date.GetValueOrDefault().ToBinary());
      // Fields are comma-joined and FromSignature demands exactly five parts, so a comma inside
      // Client or User yields a signature that cannot be read back.
      text.Append(',').Append(this.Client);
      text.Append(',').Append(this.User);
      text.Append(',').Append(this.Version.GetValueOrDefault());
      text.Append(',').Append("password");

      ConfidentialText cofig = ConfidentialText.FromInsecure(text.ToString(),
        true,
        ushort.MaxValue);

      return cofig.Text;
    } 

    /// <summary>
    /// Gets a new ClientSignature object instantiated with the specified signature.
    /// </summary>
    /// <param name="S">The signature to retrieve the ClientSignature object.</param>
    /// <returns>Returns a new ClientSignature object if the specified signature is a valid , otherwise returns NULL.</returns>
    public static ClientSignature FromSignature(string S)
    {
      ClientSignature result = null;
      try
      {
        if (string.IsNullOrEmpty(S)) return null;
        // The signature is taken as encrypted, and asking for Confidential false decrypts it.
        string sign = ConfidentialText.FromSecure(S, false, ushort.MaxValue).Text;
        
        // Short payloads are rejected before splitting.
        if (sign == null || sign.Length < 41) return null;
        string[] campos = sign.Split(',');

        if (campos.Length != 5) return null;
        // Client fields shorter than 32 characters and user fields shorter than 4 are rejected
        // here, whatever CreateNew accepted.
        if (campos[1].Length < 32) return null;
        if (campos[2].Length < 4) return null;

        string client = campos[1];
        string user = campos[2];

        long binParseDate;
        if (campos[0].Length < 1 || !long.TryParse(campos[0], out binParseDate)) return null;

        DateTime date = DateTime.FromBinary(binParseDate);
        int version;

        // The version needs at least two digits and must be 100 or more.
        if (campos[3].Length < 2 || !int.TryParse(campos[3], out version) || version < 100) return null;

        ClientSignature clsg = new ClientSignature();
        clsg.Client = client;
        clsg.Date = date;
        clsg.User = user;
        clsg.Version = version;
        result = clsg;
      }
      catch (Exception e)
      {
        // Any failure, including bad Base64 or a decryption error rethrown by ConfidentialText,
        // ends as a null result.
        System.Diagnostics.Debug.WriteLine(e.Message, e.GetType().FullName);
      }

      return result;
    }
  }
}
