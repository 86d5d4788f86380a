// Stand-in for SQL Server Compact's SqlCeCommand and its parameters, over Mono.Data.Sqlite. SQL runs as
// written, with what SQL Server Compact does and SQLite does not done here: parameters bind by name
// whatever their case, ALTER TABLE ... ADD PRIMARY KEY becomes a unique index, and text columns
// compare without case.
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// A statement, or with CommandType.TableDirect a table opened for inserts
	/// </summary>
	public class SqlCeCommand : IDisposable
	{
		private static readonly Regex s_addPrimaryKey = new Regex(@"^\s*ALTER\s+TABLE\s+(\w+)\s+ADD\s+PRIMARY\s+KEY\s*\(([^)]*)\)\s*;?\s*$", RegexOptions.IgnoreCase);
		private static readonly Regex s_createTable = new Regex(@"^\s*CREATE\s+TABLE\s", RegexOptions.IgnoreCase);
		private static readonly Regex s_nvarchar = new Regex(@"\bN?VARCHAR\s*\(\s*\d+\s*\)", RegexOptions.IgnoreCase);
		private static readonly Regex s_parameter = new Regex(@"@\w+");

		private SqlCeParameterCollection m_parameters = new SqlCeParameterCollection();

		public SqlCeCommand()
		{
			CommandType = CommandType.Text;
		}

		public SqlCeCommand(string commandText, SqlCeConnection connection)
			: this()
		{
			CommandText = commandText;
			Connection = connection;
		}

		public string CommandText { get; set; }

		public CommandType CommandType { get; set; }

		public SqlCeConnection Connection { get; set; }

		public SqlCeTransaction Transaction { get; set; }

		public SqlCeParameterCollection Parameters
		{
			get { return m_parameters; }
		}

		/// <summary>
		/// Nothing to do: each execution builds its SQLite statement
		/// </summary>
		public void Prepare()
		{
		}

		public int ExecuteNonQuery()
		{
			return Run(delegate { using (SqliteCommand command = CreateSqlite()) return command.ExecuteNonQuery(); });
		}

		/// <summary>
		/// The first column of the first row, or null
		/// </summary>
		public object ExecuteScalar()
		{
			return Run(delegate
			{
				using (SqliteCommand command = CreateSqlite())
				{
					object value = command.ExecuteScalar();
					return value is DBNull ? null : value;
				}
			});
		}

		public SqlCeDataReader ExecuteReader()
		{
			return Run(delegate
			{
				SqliteCommand command = CreateSqlite();
				return new SqlCeDataReader(command, command.ExecuteReader());
			});
		}

		/// <summary>
		/// Opens the table named by CommandText (TableDirect) for inserts
		/// </summary>
		public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
		{
			if (CommandType != CommandType.TableDirect)
				throw new NotSupportedException("Only TableDirect result sets are supported.");
			return Run(delegate { return new SqlCeResultSet(this); });
		}

		public void Dispose()
		{
		}

		internal SqliteCommand CreateSqlite(string text)
		{
			return new SqliteCommand(text, Connection.Sqlite, Transaction != null ? Transaction.Sqlite : null);
		}

		/// <summary>
		/// Runs SQLite work, reporting its errors as SqlCeException
		/// </summary>
		internal static T Run<T>(Func<T> work)
		{
			try
			{
				return work();
			}
			catch (SqliteException exception)
			{
				throw new SqlCeException(exception.Message, Convert.ToInt32(exception.ErrorCode), exception);
			}
		}

		private SqliteCommand CreateSqlite()
		{
			string text = CommandText;
			Match match = s_addPrimaryKey.Match(text);
			if (match.Success)
				text = string.Format("CREATE UNIQUE INDEX PK_{0} ON {0}({1});", match.Groups[1].Value, match.Groups[2].Value);
			else if (s_createTable.IsMatch(text))
				text = s_nvarchar.Replace(text, "$0 COLLATE NOCASE ");

			SqliteCommand command = CreateSqlite(text);
			foreach (Match name in s_parameter.Matches(text))
			{
				if (!command.Parameters.Contains(name.Value))
				{
					SqlCeParameter parameter = m_parameters.Find(name.Value);
					if (parameter == null)
						throw new SqlCeException("The parameter " + name.Value + " was not supplied.", 25060, null);
					object value = parameter.SqliteValue();
					command.Parameters.Add(new SqliteParameter(name.Value, value is Guid ? DbType.Guid : DbType.Object) { Value = value });
				}
			}
			return command;
		}
	}

	/// <summary>
	/// The parameters of a command, set by position and bound by name
	/// </summary>
	public class SqlCeParameterCollection
	{
		private List<SqlCeParameter> m_parameters = new List<SqlCeParameter>();

		public SqlCeParameter Add(string parameterName, SqlDbType type)
		{
			return Add(parameterName, type, 0);
		}

		public SqlCeParameter Add(string parameterName, SqlDbType type, int size)
		{
			SqlCeParameter parameter = new SqlCeParameter(parameterName, type, size);
			m_parameters.Add(parameter);
			return parameter;
		}

		public SqlCeParameter this[int index]
		{
			get { return m_parameters[index]; }
		}

		internal SqlCeParameter Find(string name)
		{
			return m_parameters.Find(p => string.Equals(p.ParameterName, name, StringComparison.OrdinalIgnoreCase));
		}
	}

	/// <summary>
	/// A typed parameter
	/// </summary>
	public class SqlCeParameter
	{
		public SqlCeParameter(string parameterName, SqlDbType type, int size)
		{
			ParameterName = parameterName;
			SqlDbType = type;
			Size = size;
		}

		public string ParameterName { get; set; }

		public SqlDbType SqlDbType { get; set; }

		public int Size { get; set; }

		public object Value { get; set; }

		/// <summary>
		/// The value converted by the declared type; numbers, enums included, widen to Int64
		/// </summary>
		internal object SqliteValue()
		{
			object value = Value;
			if (value == null || value is DBNull)
				return DBNull.Value;
			switch (SqlDbType)
			{
				case SqlDbType.UniqueIdentifier:
					if (value is SqlGuid)
						return ((SqlGuid)value).Value;
					return value is Guid ? value : new Guid(value.ToString());
				case SqlDbType.TinyInt:
				case SqlDbType.SmallInt:
				case SqlDbType.Int:
				case SqlDbType.BigInt:
				case SqlDbType.Bit:
					return Convert.ToInt64(value);
				case SqlDbType.NVarChar:
				case SqlDbType.VarChar:
				case SqlDbType.NText:
				case SqlDbType.NChar:
					return value.ToString();
				case SqlDbType.DateTime:
					return Convert.ToDateTime(value);
				default:
					return value;
			}
		}
	}
}
