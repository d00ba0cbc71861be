/*
 * Holds a command parameter's settings as plain stored values for the client's SQL layer: each
 * overridden property reads or writes its own private field with no validation or conversion.
 */
using System.Data;
using System.Data.Common;

namespace Talnenor.Server.Client.Sql
{
	internal sealed class SqlParameter : DbParameter
	{
		private DbType m_type;

		private bool m_nullable;

		private string m_name;

		private int m_size;

		private string m_sourceColumn;

		private bool m_sourceNullMapping;

		private DataRowVersion m_sourceVersion;

		private object m_value;

		public override DbType DbType
		{
			get { return this.m_type; }
			set { this.m_type = value; }
		}

		public override ParameterDirection Direction
		{
			// Direction always reports Input, and the empty setter discards any assigned value, so
			// output or return parameters cannot be requested.
			get { return ParameterDirection.Input; }
			set { }
		}

		public override bool IsNullable
		{
			get { return this.m_nullable; }
			set { this.m_nullable = value; }
		}

		public override string ParameterName
		{
			get { return this.m_name; }
			set { this.m_name = value; }
		}

		/// <summary>
		/// Does nothing, so DbType keeps its last assigned value, or AnsiString (the enum's zero)
		/// if never set.
		/// </summary>
		public override void ResetDbType()
		{
		}

		public override int Size
		{
			get { return this.m_size; }
			set { this.m_size = value; }
		}

		public override string SourceColumn
		{
			get { return this.m_sourceColumn; }
			set { this.m_sourceColumn = value; }
		}

		public override bool SourceColumnNullMapping
		{
			get { return this.m_sourceNullMapping; }
			set { this.m_sourceNullMapping = value; }
		}

		public override DataRowVersion SourceVersion
		{
			get { return this.m_sourceVersion; }
			set { this.m_sourceVersion = value; }
		}

		public override object Value
		{
			// Returned exactly as stored, with no conversion against DbType or Size; null stays
			// null.
			get { return this.m_value; }
			set { this.m_value = value; }
		}
	}
}
