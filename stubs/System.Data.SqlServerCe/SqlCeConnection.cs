// Stand-in for SQL Server Compact's SqlCeEngine, SqlCeConnection and SqlCeTransaction: the database is
// an SQLite file (Mono.Data.Sqlite). SQLite here has no encryption, so the database password is kept
// as a salted SHA-256 hash in a private table and checked on open.
using System.Data.Common;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// Creates database files
	/// </summary>
	public class SqlCeEngine : IDisposable
	{
		private string m_connectionString;

		public SqlCeEngine(string connectionString)
		{
			m_connectionString = connectionString;
		}

		/// <summary>
		/// Creates the database file named by the connection string, protected by its password
		/// </summary>
		public void CreateDatabase()
		{
			string file, password;
			SqlCeConnection.Parse(m_connectionString, out file, out password);
			if (File.Exists(file))
				throw new SqlCeException("The database file already exists: " + file, 25114, null);

			byte[] salt = new byte[16];
			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
				random.GetBytes(salt);

			using (SqliteConnection connection = SqlCeConnection.OpenSqlite(file))
			using (SqliteCommand command = new SqliteCommand("CREATE TABLE " + SqlCeConnection.PasswordTable + " (Salt BLOB NOT NULL, Hash BLOB NOT NULL); INSERT INTO " + SqlCeConnection.PasswordTable + " VALUES (@salt, @hash);", connection))
			{
				command.Parameters.Add(new SqliteParameter("@salt", salt));
				command.Parameters.Add(new SqliteParameter("@hash", SqlCeConnection.Hash(salt, password)));
				command.ExecuteNonQuery();
			}
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// A connection to a database file
	/// </summary>
	public class SqlCeConnection : IDisposable
	{
		internal const string PasswordTable = "__SqlCePassword";

		private string m_connectionString;
		private SqliteConnection m_connection;

		public SqlCeConnection(string connectionString)
		{
			m_connectionString = connectionString;
		}

		internal SqliteConnection Sqlite
		{
			get
			{
				if (m_connection == null)
					throw new InvalidOperationException("The connection is not open.");
				return m_connection;
			}
		}

		/// <summary>
		/// Opens the file; a password that does not match throws SqlCeException 25028
		/// </summary>
		public void Open()
		{
			string file, password;
			Parse(m_connectionString, out file, out password);
			if (!File.Exists(file))
				throw new SqlCeException("The database file cannot be found: " + file, 25046, null);

			SqliteConnection connection = OpenSqlite(file);
			try
			{
				byte[] salt = null, hash = null;
				using (SqliteCommand command = new SqliteCommand("SELECT Salt, Hash FROM " + PasswordTable + ";", connection))
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					if (reader.Read())
					{
						salt = (byte[])reader.GetValue(0);
						hash = (byte[])reader.GetValue(1);
					}
				}
				if (hash == null || Convert.ToBase64String(hash) != Convert.ToBase64String(Hash(salt, password)))
					throw new SqlCeException("The password specified does not match the database password.", 25028, null);
			}
			catch (Exception exception)
			{
				connection.Dispose();
				if (exception is SqliteException)
					throw new SqlCeException("The database file is not valid: " + exception.Message, 25017, exception);
				throw;
			}
			m_connection = connection;
		}

		public SqlCeTransaction BeginTransaction()
		{
			return new SqlCeTransaction(this, Sqlite.BeginTransaction());
		}

		public void Close()
		{
			if (m_connection != null)
			{
				m_connection.Dispose();
				m_connection = null;
			}
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Reads the file (DataSource or Data Source, possibly quoted) and the password of a connection string
		/// </summary>
		internal static void Parse(string connectionString, out string file, out string password)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			object value;
			file = builder.TryGetValue("Data Source", out value) || builder.TryGetValue("DataSource", out value) ? (string)value : null;
			password = builder.TryGetValue("Password", out value) ? (string)value : "";
			if (string.IsNullOrEmpty(file))
				throw new ArgumentException("The connection string names no data source.");
		}

		internal static SqliteConnection OpenSqlite(string file)
		{
			SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
			builder.DataSource = file;
			SqliteConnection connection = new SqliteConnection(builder.ConnectionString);
			connection.Open();
			return connection;
		}

		internal static byte[] Hash(byte[] salt, string password)
		{
			byte[] text = Encoding.UTF8.GetBytes(password ?? "");
			byte[] data = new byte[salt.Length + text.Length];
			salt.CopyTo(data, 0);
			text.CopyTo(data, salt.Length);
			using (SHA256 sha = SHA256.Create())
				return sha.ComputeHash(data);
		}
	}

	/// <summary>
	/// A transaction on a connection
	/// </summary>
	public class SqlCeTransaction : IDisposable
	{
		private SqlCeConnection m_connection;
		private SqliteTransaction m_transaction;

		internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction transaction)
		{
			m_connection = connection;
			m_transaction = transaction;
		}

		public SqlCeConnection Connection
		{
			get { return m_connection; }
		}

		internal SqliteTransaction Sqlite
		{
			get { return m_transaction; }
		}

		public void Commit()
		{
			m_transaction.Commit();
		}

		public void Rollback()
		{
			m_transaction.Rollback();
		}

		public void Dispose()
		{
			m_transaction.Dispose();
		}
	}
}
