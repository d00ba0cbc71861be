using System;

namespace Talnenor.Server.API.Tables
{
    /// <summary>
    /// A column of a server table (IMP_*). Reads as its name wherever a string is expected.
    /// </summary>
    [Serializable]
    public sealed class Field
    {
        public readonly string Name;

        public Field(string Name)
        {
            if (string.IsNullOrEmpty(Name))
                throw new ArgumentNullException("Name");
            this.Name = Name;
        }

        public static implicit operator string(Field value)
        {
            return ReferenceEquals(value, null) ? null : value.Name;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A column of ForeignTable that holds an ID of PrimaryTable (both server table names).
    /// </summary>
    [Serializable]
    public sealed class ForeignKey
    {
        public readonly string ForeignTable;
        public readonly string Field;
        public readonly string PrimaryTable;

        public ForeignKey(string ForeignTable, string Field, string PrimaryTable)
        {
            this.ForeignTable = ForeignTable;
            this.Field = Field;
            this.PrimaryTable = PrimaryTable;
        }
    }

    /// <summary>
    /// What every server table has. The nested Fields classes of the tables derive from
    /// Table.Fields, so Tags.Fields.ID and the like are all this one column.
    /// </summary>
    public static class Table
    {
        public class Fields
        {
            public static readonly Field ID = new Field("ID");

            protected Fields() { }
        }
    }
}
