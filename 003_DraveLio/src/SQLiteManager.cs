using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.Sqlite;

/// <summary>
/// Opens the game's SQLite database (read-only) and runs queries into DataTables.
/// </summary>
public class SQLiteManager
{
	public static readonly SQLiteManager getInstance = new SQLiteManager();

	private SqliteConnection m_cConnection = null;
	private readonly object m_lock = new object();

	/// <summary>
	/// Opens the database file, from the streaming assets or else from the download folder; an open
	/// database is closed first. False when the file cannot be opened.
	/// </summary>
	public bool Init(string _strFileName, bool _bFromStreamingAssetsPath)
	{
		string strPath = _bFromStreamingAssetsPath
			? Common.Util.getStreamingAssetsDataPath(_strFileName)
			: Common.Util.getDownloadDataPath(_strFileName, null);
		return Open(strPath);
	}

	/// <summary>
	/// Opens the database at the path.
	/// </summary>
	public bool Open(string _strPath)
	{
		lock (m_lock)
		{
			Close();
			if (string.IsNullOrEmpty(_strPath) || System.IO.File.Exists(_strPath) == false)
				return false;

			SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
			builder.DataSource = _strPath;
			builder.Mode = SqliteOpenMode.ReadOnly;
			m_cConnection = new SqliteConnection(builder.ToString());
			try
			{
				m_cConnection.Open();
			}
			catch (SqliteException)
			{
				m_cConnection.Dispose();
				m_cConnection = null;
				return false;
			}
			return true;
		}
	}

	public bool IsOpen
	{
		get { return m_cConnection != null; }
	}

	/// <summary>
	/// Runs the query and returns its rows in _dtResult (every column as text, as the table
	/// parsers read them). False when no database is open or the query fails.
	/// </summary>
	public bool getData(ref DataTable _dtResult, string _strQuery)
	{
		lock (m_lock)
		{
			if (m_cConnection == null || string.IsNullOrEmpty(_strQuery))
				return false;

			try
			{
				using (SqliteCommand cmd = m_cConnection.CreateCommand())
				{
					cmd.CommandText = _strQuery;
					using (SqliteDataReader reader = cmd.ExecuteReader())
					{
						DataTable dt = new DataTable();
						for (int i = 0; i < reader.FieldCount; ++i)
							dt.Columns.Add(reader.GetName(i), typeof(string));

						while (reader.Read())
						{
							DataRow row = dt.NewRow();
							for (int i = 0; i < reader.FieldCount; ++i)
								row[i] = reader.IsDBNull(i) ? string.Empty : Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture);
							dt.Rows.Add(row);
						}
						_dtResult = dt;
					}
				}
				return true;
			}
			catch (SqliteException)
			{
				return false;
			}
		}
	}

	public bool isExistTable(string _strTableName)
	{
		lock (m_lock)
		{
			if (m_cConnection == null || string.IsNullOrEmpty(_strTableName))
				return false;

			using (SqliteCommand cmd = m_cConnection.CreateCommand())
			{
				cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = $name";
				cmd.Parameters.AddWithValue("$name", _strTableName);
				return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
			}
		}
	}

	public void Close()
	{
		lock (m_lock)
		{
			if (m_cConnection != null)
			{
				m_cConnection.Close();
				m_cConnection.Dispose();
				m_cConnection = null;
			}
		}
	}
}
