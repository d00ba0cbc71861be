using System;

namespace Registration.API
{
  /// <summary>
  /// Supplies required data for registering information.
  /// </summary>
  public sealed class RegistrationArgs
  {
    private string toString = null;

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="Client">
    /// The Client Name.
    /// </param>
    /// <param name="Email">
    /// The Client administrator email.
    /// </param>
    /// <param name="Version">
    /// The application version.
    /// </param>
    /// <param name="MachineID">
    /// The machine indentifier.
    /// </param>
    /// <param name="MachineName">
    /// The machine name.
    /// </param>
    public RegistrationArgs(string Client, string Email, int Version, string MachineID, string MachineName, int Edition)
    {
      if (string.IsNullOrEmpty(Client)) throw new ArgumentNullException("Client");
      if (string.IsNullOrEmpty(Email)) throw new ArgumentNullException("Email");
      if (string.IsNullOrEmpty(MachineID)) throw new ArgumentNullException("MachineID");
      if (string.IsNullOrEmpty(MachineName)) throw new ArgumentNullException("MachineName");
      if (Version <= 0) throw new ArgumentOutOfRangeException("Version");
      if (Edition < 0) throw new ArgumentOutOfRangeException("Edition");

      // Client and MachineID pass through ValidateClientInput, Email through ValidateEmailInput,
      // and MachineName is only uppercased.
      this.Client = Validations.ValidateClientInput(Client);
      this.MachineID = Validations.ValidateClientInput(MachineID);
      this.Email = Validations.ValidateEmailInput(Email);
      this.MachineName = MachineName.ToUpper();
      this.Version = Version;
      this.Edition = Edition;
      // The serialized form is built once on first ToString; the properties cannot change after
      // construction, so the cache stays current.
      this.toString = null;
    }

    /// <summary>
    /// Gets the Machine ID.
    /// </summary>
    public string MachineID { get; private set; }

    /// <summary>
    /// Gets the software edition.
    /// </summary>
    public int Edition { get; private set; }

    /// <summary>
    /// Gets the Machine Name.
    /// </summary>
    public string MachineName { get; private set; }

    /// <summary>
    /// Gets the client name.
    /// </summary>
    public string Client { get; private set; }

    /// <summary>
    /// Gets the administrator email.
    /// </summary>
    public string Email { get; private set; }

    /// <summary>
    /// Gets the product version.
    /// </summary>
    public int Version { get; private set; }

    #region ToStrings

    private string ToString(string value)
    {
      if (value == null) return "?";
      // The length is written as two hex digits before the value, for example "ABC" becomes
      // "03ABC" and "" becomes "00". Values longer than 255 characters get three digits and cannot
      // be parsed back by FromString.
      return Convert.ToString(((string)value).Length, 16).PadLeft(2, '0') + value;
    }

    private static int FromStringInt32(string value, ref int index)
    {
      if (value == null) throw new ArgumentNullException("value");
      if (index < 0 || index >= value.Length) throw new ArgumentOutOfRangeException("index");
      if (value[index] == '?') return 0;

      index = index + 7;
      if (index >= value.Length) throw new ArgumentOutOfRangeException("index");
      // Eight hex digits are read. For example, "0000012C" gives 300, and "00000000" trims to
      // empty and gives 0.
      string str = value.Substring(index - 7, 8).TrimStart('0');
      index = index + 1;
      if (str.Length == 0) return 0;

      return Convert.ToInt32(str, 16);
    }

    private static string FromString(string value, ref int index)
    {
      if (value == null) throw new ArgumentNullException("value");
      if (index < 0 || index >= value.Length) throw new ArgumentOutOfRangeException("index");
      if (value[index] == '?') return null;

      index = index + 1;
      if (index >= value.Length) throw new ArgumentOutOfRangeException("index");

      // A two-character length prefix is read, for example "05" means the next 5 characters. "00"
      // trims to empty and returns "".
      string str = value.Substring(index - 1, 2).TrimStart('0');
      index = index + 1;
      if (str.Length == 0) return "";

      int bytesToTake = Convert.ToInt32(str, 16);
      index = index + bytesToTake;
      if (index > value.Length) throw new ArgumentOutOfRangeException("index");

      return value.Substring(index - bytesToTake, bytesToTake);
    }
    #endregion
    
    /// <summary>
    /// Creates a string that represents this instance.
    /// </summary>
    /// <returns>The string that represents this instance.</returns>
    public override string ToString()
    {
      if (toString == null)
      {
        toString = ToString(Email) +
          ToString(Client) +
          ToString(MachineID) +
          ToString(MachineName) +
          Convert.ToString(Version, 16).PadLeft(8, '0') +
          Convert.ToString(Edition, 16).PadLeft(8, '0');
      }
      return toString;
    }

    /// <summary>
    /// Parses a string to <see cref="RegistrationArgs"/> object instance.
    /// </summary>
    /// <param name="Text">The string text.</param>
    /// <returns>A new instance.</returns>
    public static RegistrationArgs FromString(string Text)
    {
      int i = 0;
      // The read order must match ToString: Email, Client, MachineID, MachineName, Version,
      // Edition. The constructor takes Client first.
      string email = FromString(Text, ref i);
      string client = FromString(Text, ref i);
      string mid = FromString(Text, ref i);
      string mname = FromString(Text, ref i);
      int ver = FromStringInt32(Text, ref i);
      int ed = FromStringInt32(Text, ref i);

      // Parsed values go back through the constructor, so an empty string throws
      // ArgumentNullException and a zero Version throws ArgumentOutOfRangeException.
      return new RegistrationArgs(client, email, ver, mid, mname, ed);
    }
  }

}
