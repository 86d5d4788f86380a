// Stand-in for SQL Server Compact's table-direct result sets (SqlCeResultSet, SqlCeUpdatableRecord) and
// SqlCeDataReader, over Mono.Data.Sqlite. Result sets serve inserts only.
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	[Flags]
	public enum ResultSetOptions
	{
		/// <summary>
		/// Only Updatable is defined in this stub, while SQL Server Compact's ResultSetOptions also
		/// has None, Scrollable, Sensitive and Insensitive.
		/// </summary>
		Updatable = 2
	}

	/// <summary>
	/// A table opened for direct inserts of records whose fields follow the table's column order
	/// </summary>
	public class SqlCeResultSet : IDisposable
	{
		private SqliteCommand m_insert;

		internal SqlCeResultSet(SqlCeCommand command)
		{
			string table = command.CommandText.Trim();
			List<string> columns = new List<string>();
			using (SqliteCommand info = command.CreateSqlite("PRAGMA table_info([" + table + "]);"))
			using (SqliteDataReader reader = info.ExecuteReader())
			{
				while (reader.Read())
					columns.Add(reader.GetString(1));
			}
			if (columns.Count == 0)
				throw new SqlCeException("The table does not exist: " + table, 25046, null);

			StringBuilder values = new StringBuilder();
			m_insert = command.CreateSqlite("");
			for (int i = 0; i < columns.Count; ++i)
			{
				values.Append(i == 0 ? "@p0" : ", @p" + i);
				m_insert.Parameters.Add(new SqliteParameter("@p" + i));
			}
			m_insert.CommandText = "INSERT INTO [" + table + "] ([" + string.Join("], [", columns.ToArray()) + "]) VALUES (" + values + ");";
		}

		public SqlCeUpdatableRecord CreateRecord()
		{
			return new SqlCeUpdatableRecord(m_insert.Parameters.Count);
		}

		/// <summary>
		/// Inserts the record as a new row; the record keeps its values for the next insert
		/// </summary>
		public void Insert(SqlCeUpdatableRecord record)
		{
			for (int i = 0; i < record.FieldCount; ++i)
			{
				object value = record.Values[i];
				m_insert.Parameters[i].DbType = value is Guid ? DbType.Guid : DbType.Object;
				m_insert.Parameters[i].Value = value;
			}
			SqlCeCommand.Run(() => m_insert.ExecuteNonQuery());
		}

		public void Close()
		{
			m_insert.Dispose();
		}

		public void Dispose()
		{
			Close();
		}
	}

	/// <summary>
	/// The field values of a row to insert, all null at first
	/// </summary>
	public class SqlCeUpdatableRecord
	{
		internal object[] Values;

		internal SqlCeUpdatableRecord(int fieldCount)
		{
			Values = new object[fieldCount];
			for (int i = 0; i < fieldCount; ++i)
				Values[i] = DBNull.Value;
		}

		public int FieldCount
		{
			get { return Values.Length; }
		}

		public void SetString(int ordinal, string value)
		{
			Values[ordinal] = value ?? (object)DBNull.Value;
		}

		public void SetByte(int ordinal, byte value)
		{
			Values[ordinal] = (long)value;
		}

		public void SetInt32(int ordinal, int value)
		{
			Values[ordinal] = (long)value;
		}

		public void SetInt64(int ordinal, long value)
		{
			Values[ordinal] = value;
		}

		public void SetGuid(int ordinal, Guid value)
		{
			Values[ordinal] = value;
		}

		public void SetSqlGuid(int ordinal, SqlGuid value)
		{
			Values[ordinal] = value.IsNull ? (object)DBNull.Value : value.Value;
		}

		public void SetDateTime(int ordinal, DateTime value)
		{
			Values[ordinal] = value;
		}
	}

	/// <summary>
	/// Reads the rows of a query forward only
	/// </summary>
	public class SqlCeDataReader : IDisposable
	{
		private SqliteCommand m_command;
		private SqliteDataReader m_reader;

		internal SqlCeDataReader(SqliteCommand command, SqliteDataReader reader)
		{
			m_command = command;
			m_reader = reader;
		}

		public bool Read()
		{
			return SqlCeCommand.Run(() => m_reader.Read());
		}

		public bool IsDBNull(int ordinal)
		{
			return m_reader.IsDBNull(ordinal);
		}

		public object GetValue(int ordinal)
		{
			return m_reader.GetValue(ordinal);
		}

		public Guid GetGuid(int ordinal)
		{
			object value = GetValue(ordinal);
			if (value is byte[])
				return new Guid((byte[])value);
			return value is Guid ? (Guid)value : new Guid(value.ToString());
		}

		/// <summary>
		/// This getter and the ones after it convert whatever value the column holds with Convert,
		/// while SQL Server Compact's reader throws InvalidCastException when the column's type
		/// does not match the getter.
		/// </summary>
		public string GetString(int ordinal)
		{
			return Convert.ToString(GetValue(ordinal));
		}

		public byte GetByte(int ordinal)
		{
			return Convert.ToByte(GetValue(ordinal));
		}

		public int GetInt32(int ordinal)
		{
			return Convert.ToInt32(GetValue(ordinal));
		}

		public long GetInt64(int ordinal)
		{
			return Convert.ToInt64(GetValue(ordinal));
		}

		public DateTime GetDateTime(int ordinal)
		{
			return Convert.ToDateTime(GetValue(ordinal));
		}

		public void Close()
		{
			m_reader.Dispose();
			m_command.Dispose();
		}

		public void Dispose()
		{
			Close();
		}
	}
}
