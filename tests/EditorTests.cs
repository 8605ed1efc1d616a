/*
 * Runs the game with the editor flag and checks the grid-to-string button, the database row it
 * writes and a hint on that level.
 */
using Mono.Data.Sqlite;
using Xunit;

/// <summary>The level editor's play screen (the start's --editor).</summary>
public class EditorTests : GameTest
{
	[Fact]
	public void ShowGridInStringWritesTheGridOnScreenAndStoresItOnceAsLevel100()
	{
		Start(editor: true);
		Do("tap DailyCloseButton");
		OpenLevel(1, 1, 1);
		Assert.Equal("Level: 1-1-1", Label("/UI Root/Camera/TopBar/LevelLabel"));
		Do("tap 2:2");
		Assert.Equal("1", Label("/UI Root/Camera/PlayScreen/CountLabel"));

		// Tapped twice, yet the query below finds exactly one row for category, stage and level
		// 100.
		Do("tap ShowGridInStringButton", "tap ShowGridInStringButton");
		Assert.Equal("1T:1T:1T|1F:1T:1F|1F:1F:1T", Label("/UI Root/Camera/PlayScreen/GridInStringLabel"));
		MyDatabaseManager database = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);
		SqliteDataReader reader = database.ExecuteQuery("Select question from QUESTION where category=100 and stage=100 and level=100");
		Assert.True(reader.Read());
		Assert.Equal("1T:1T:1T|1F:1T:1F|1F:1F:1T", reader["question"].ToString());
		Assert.False(reader.Read());
		reader.Close();
		database.CloseSqlConnection();

		Do("tap HintButton", "tap HintOkButton");
		// A hint costs 100 coins: 1030 − 100 = 930.
		Assert.Equal(930, Coins);
		Assert.Contains("1:2 Cross on hint 1 |", Show());
		Assert.Equal("0", Label("/UI Root/Camera/PlayScreen/CountLabel"));
	}
}
