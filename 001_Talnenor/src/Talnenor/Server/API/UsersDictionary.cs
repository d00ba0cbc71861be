/*
 * Maps positive user IDs to email addresses, kept sorted by ID. All writes go through the indexer,
 * which ignores non-positive IDs and turns a value that fails the email pattern into a removal.
 * Deserialization reuses the indexer, so stored data is checked again on load. Each entry is
 * serialized as its own value, named "ID:" plus the ID in hex.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text.RegularExpressions;

namespace Talnenor.Server.API
{
  [Serializable]
  public class UsersDictionary : ISerializable
  {
    [NonSerialized]
    private SortedList<Int64, string> Items;

    public string this[Int64 index]
    {
      get
      {
        if (this.Items == null || index <= 0)
          return null;
        string email;
        if (this.Items.TryGetValue(index, out email))
          return email;
        return null;
      }
      set
      {
        if (!(index > 0))
          return;

        // Empty or non-matching values become null, and a null value removes any existing entry
        // instead of being stored.
        if (String.IsNullOrEmpty(value) || !Regex.IsMatch(value, @"^[a-z0-9._%+-]+@[a-z0-9.-]+\.[a-z]{2,4}$", RegexOptions.IgnoreCase | RegexOptions.Singleline))
          value = null;

        if (this.Items == null)
          this.Items = new SortedList<Int64, string>();

        if (this.Items.ContainsKey(index))
          this.Items.Remove(index);

        if (value != null)
          this.Items.Add(index, value);
      }
    }

    public Int64 IdentityOf(string value)
    {
      Int64 result = 0;
      if (!String.IsNullOrEmpty(value))
        if (this.Items != null)
        {
          // IndexOfValue searches linearly and case-sensitively and returns the first hit in ID
          // order, so for a shared address the lowest ID wins. A result of 0 means not found.
          int position = this.Items.IndexOfValue(value);
          if (position >= 0)
            result = this.Items.Keys[position];
        }
      return result;
    }

    public UsersDictionary()
    {
    }

    ~UsersDictionary()
    {
      try
      {
        if (this.Items != null)
          this.Items.Clear();
      }
      catch { }
      finally
      {
        this.Items = null;
      }
    }

    private const string IDPrexif = "ID:";
    protected UsersDictionary(SerializationInfo info, StreamingContext context)
      : this()
    {
      SerializationInfoEnumerator e = info.GetEnumerator();
      while (e.MoveNext())
      {
        string itemName = e.Name;
        // Names other than "ID:" followed by at least one character are ignored.
        if (itemName.Length <= IDPrexif.Length || !itemName.StartsWith(IDPrexif))
          continue;

        object value = e.Value;
        if (Object.ReferenceEquals(value, null))
        {
          continue;
        }

        // The suffix is hex, as GetObjectData writes it: "ID:1a" gives ID 26.
        Int64 item = Convert.ToInt64(itemName.Substring(IDPrexif.Length).Trim(), 16);
        this[item] = value.ToString();
      }
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      if (this.Items != null)
      {
        foreach (var item in this.Items)
          info.AddValue(IDPrexif + Convert.ToString(item.Key, 16), item.Value);
      }
    }

    public byte[] Serialize()
    {
      return SerializationHelper.Serialize<UsersDictionary>(this);
    }

    public static UsersDictionary Deserialize(byte[] data)
    {
      return SerializationHelper.Deserialize<UsersDictionary>(data);
    }
  }
}
