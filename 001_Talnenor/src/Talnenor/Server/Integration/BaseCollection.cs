using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Talnenor.Server.API;

namespace Talnenor.Server.Integration
{
  /// <summary>
  /// A list of items that travels as a BinaryFormatter blob. The items are written as one nested
  /// byte[] ("items"), so a subclass may read its own values in any order in its own constructor.
  /// </summary>
  [Serializable]
  public abstract class BaseCollection<TItem, TSelf> : ISerializable, IEnumerable<TItem>
    where TSelf : BaseCollection<TItem, TSelf>
  {
    [NonSerialized]
    private readonly List<TItem> items = new List<TItem>();

    protected List<TItem> Items { get { return this.items; } }

    public int Count { get { return this.items.Count; } }

    protected BaseCollection()
    { }

    protected BaseCollection(SerializationInfo info, StreamingContext context)
      : this()
    {
      TItem[] data = SerializationHelper.Deserialize<TItem[]>(SerializationHelper.GetValue<byte[]>(info, "items"));
      if (data != null)
        this.items.AddRange(data);
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("items", SerializationHelper.Serialize<TItem[]>(this.items.ToArray()), typeof(byte[]));
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      this.GetObjectData(info, context);
    }

    public IEnumerable<TItem> FindAll(Predicate<TItem> match)
    {
      return this.items.FindAll(match);
    }

    public byte[] Serialize()
    {
      return SerializationHelper.Serialize<TSelf>((TSelf)this);
    }

    public static TSelf Deserialize(byte[] data)
    {
      return SerializationHelper.Deserialize<TSelf>(data);
    }

    public IEnumerator<TItem> GetEnumerator()
    {
      return this.items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }
  }
}
