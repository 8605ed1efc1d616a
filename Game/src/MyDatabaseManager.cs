using System.Collections.Generic;
using Mono.Data.Sqlite;

/// <summary>
/// Opens one of the game's SQLite files from a "URI=file:" connection string (MyGameManager builds
/// them). The statics count the questions, stages and categories in the question file, and what the
/// player solved and played last in the game-state file.
/// </summary>
public class MyDatabaseManager
{
	private SqliteConnection dbConnection;
	private List<SqliteCommand> dbCommands = new List<SqliteCommand>();

	public MyDatabaseManager(string connectionString)
	{
		dbConnection = new SqliteConnection(connectionString);
		dbConnection.Open();
	}

	public SqliteDataReader ExecuteQuery(string query)
	{
		return ExecuteQuery(query, new object[0]);
	}

	/// <summary>
	/// Values are bound to @p0, @p1... in the order given.
	/// </summary>
	private SqliteDataReader ExecuteQuery(string query, params object[] values)
	{
		SqliteCommand dbCommand = dbConnection.CreateCommand();
		dbCommand.CommandText = query;
		for (int i = 0; i < values.Length; i++)
		{
			dbCommand.Parameters.AddWithValue("@p" + i, values[i]);
		}
		dbCommands.Add(dbCommand);
		return dbCommand.ExecuteReader();
	}

	public void CloseSqlConnection()
	{
		foreach (SqliteCommand dbCommand in dbCommands)
		{
			dbCommand.Dispose();
		}
		dbCommands.Clear();
		dbConnection.Close();
	}

	private static int Count(string connectionString, string query, params object[] values)
	{
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(connectionString);
		SqliteDataReader reader = DatabaseHelper.ExecuteQuery(query, values);
		reader.Read();
		int count = int.Parse(reader[0].ToString());
		reader.Close();
		DatabaseHelper.CloseSqlConnection();
		return count;
	}

	#region Last level played
	/// <summary>
	/// The game-state file keeps one row: the level opened last.
	/// </summary>
	public static void SaveLastPlayLevelToDB(int category, int stage, int level)
	{
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		DatabaseHelper.ExecuteQuery("Delete from LastPlayLevel").Close();
		DatabaseHelper.ExecuteQuery("Insert into LastPlayLevel (category, stage, level) values (@p0, @p1, @p2)", category, stage, level).Close();
		DatabaseHelper.CloseSqlConnection();
	}

	/// <summary>
	/// Category, stage and level; the first level of the game when none is stored.
	/// </summary>
	public static int[] loadLastPlayLevelFromDB()
	{
		int[] lastPlayLevel = { 1, 1, 1 };
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		SqliteDataReader reader = DatabaseHelper.ExecuteQuery("Select category, stage, level from LastPlayLevel");
		if (reader.Read())
		{
			lastPlayLevel[0] = int.Parse(reader["category"].ToString());
			lastPlayLevel[1] = int.Parse(reader["stage"].ToString());
			lastPlayLevel[2] = int.Parse(reader["level"].ToString());
		}
		reader.Close();
		DatabaseHelper.CloseSqlConnection();
		return lastPlayLevel;
	}
	#endregion

	#region Counts
	public static int LoadNumberOfLevelsFromDB(int category, int stage)
	{
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION, "Select COUNT(*) from QUESTION where category=@p0 and stage=@p1", category, stage);
	}

	public static int GetNumberOfSolvedLevelFromDB(int category, int stage)
	{
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "Select COUNT(*) from SolvedLevels where category=@p0 and stage=@p1", category, stage);
	}

	public static int LoadNumberOfStagesFromDB(int category)
	{
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION, "Select COUNT(*) from STAGE where category=@p0", category);
	}

	public static int GetNumberOfSolvedStagesFromDB(int category)
	{
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "Select COUNT(*) from SolvedStages where category=@p0", category);
	}

	/// <summary>
	/// Categories are those that have stages, so a grid saved by the level editor (category 100)
	/// does not count.
	/// </summary>
	public static int LoadNumberOfCategoriesFromDB()
	{
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION, "Select COUNT(DISTINCT category) from STAGE");
	}

	public static int GetNumberOfSolvedCategoriesFromDB()
	{
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "Select COUNT(*) from SolvedCategories");
	}

	public static bool VerifyIfSolvedLevelFromDB(int category, int stage, int level)
	{
		return Count(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE, "Select COUNT(*) from SolvedLevels where category=@p0 and stage=@p1 and level=@p2", category, stage, level) > 0;
	}
	#endregion
}
