/*
 * Loads one puzzle for a category, stage and level from the question database, parses its grid
 * size and ordered answer steps, and reads how many hints were already used from the hint
 * database. The save, remove and verify methods build every query from the category, stage and
 * level fields, so they act on whatever loadQuestion (or a direct field write) last set. Solved
 * progress is kept in the game-state database as rows for each solved level, stage, category or
 * game, written by deleting any matching row before inserting. Each method opens its own
 * MyDatabaseManager and closes it before returning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;

public class MyQuestionManager : MonoBehaviour {

	[HideInInspector]
	public int category;
	[HideInInspector]
	public int stage;
	[HideInInspector]
	public int level;
	[HideInInspector]
	public string question;
	[HideInInspector]
	public string answer;
	[HideInInspector]
	public List<int> answerCols = new List<int>();
	[HideInInspector]
	public List<int> answerRows = new List<int>();
	
	[HideInInspector]
	public int numCols;
	[HideInInspector]
	public int numRows;
	[HideInInspector]
	public int numSteps;

	[HideInInspector]
	public int NumberOfUsedHints;

	public void loadQuestion (int temp_category, int temp_stage, int temp_level){

		category = temp_category;
		stage = temp_stage;
		level = temp_level;

		//Carrega a questao da base de questoes
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_QUESTION);
		String query = "Select * from QUESTION where category="+category+" and stage="+stage+" and level="+level;
		SqliteDataReader reader = DatabaseHelper.ExecuteQuery(query);
		
		// A row for this category, stage and level must exist for the reads below; with several
		// matches only the first is used.
		reader.Read();
		
		question = reader["question"].ToString();
		answer = reader["answer"].ToString();

		//Get numCols, numRows
		String[] list_question_temp = question.Split('|');
		// The question is rows separated by '|' and cells separated by ':'; only the first row
		// sets the column count, e.g. "a:b:c|d:e:f" gives numCols 3 and numRows 2.
		String[] firstRowCells = list_question_temp[0].Split(':');
		
		numCols = firstRowCells.Length;
		numRows = list_question_temp.Length;
		
		reader.Close();
		DatabaseHelper.CloseSqlConnection();

		//Get the list of steps for this level
		answerCols.Clear();
		answerRows.Clear();
		String[] answerListTemp = answer.Split('|');
		numSteps = answerListTemp.Length;
		for(int i = 0; i < numSteps; ++i){
			// Each step is "col:row"; e.g. answer "0:1|2:3" gives numSteps 2, answerCols [0,2] and
			// answerRows [1,3]. A step without ':' or with a non-numeric part throws in int.Parse.
			String[] answerTemp = answerListTemp[i].Split(':');
			answerCols.Add(int.Parse(answerTemp[0]));
			answerRows.Add(int.Parse(answerTemp[1]));
		}

		//Carrega o numero de dicas ja utilizadas do banco de dados de hints
		DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_HINT);
		query = "Select * from optionsState where category="+category+" and stage="+stage+" and level="+level;
		reader = DatabaseHelper.ExecuteQuery(query);
		
		// No row means no hints used on this level yet; the count is stored as text in
		// options_states by saveHints.
		if(reader.HasRows){
			reader.Read();
			NumberOfUsedHints = int.Parse(reader["options_states"].ToString());
		}else{
			NumberOfUsedHints = 0;
		}			
		
		reader.Close();
		DatabaseHelper.CloseSqlConnection();
	}

	/// <summary>
	/// Replaces the hint row for the current level: the delete first means one row with the new
	/// count remains after the insert. The count is written as quoted text into both options_states
	/// and options_answer_ids, and loadQuestion reads back only options_states.
	/// </summary>
	public void saveHints(int numberOfUsedHints){
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_HINT);
		String query = "Delete from optionsState where category="+category+" and stage="+stage+" and level="+level;	
		DatabaseHelper.ExecuteQuery(query);

		query = "Insert into optionsState (category, stage, level, options_states, options_answer_ids)";
		query += " values (" +category.ToString()+ "," +stage.ToString()+ "," +level.ToString()+ ",'" +numberOfUsedHints.ToString()+ "','" +numberOfUsedHints.ToString()+ "')";
		DatabaseHelper.ExecuteQuery(query);
		
		DatabaseHelper.CloseSqlConnection();
	}

	/// <summary>
	/// With the row gone, the next loadQuestion for this level reports zero used hints.
	/// </summary>
	public void removeHints(){
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_HINT);
		String query = "Delete from optionsState where category="+category+" and stage="+stage+" and level="+level;	
		DatabaseHelper.ExecuteQuery(query);
		
		DatabaseHelper.CloseSqlConnection();
	}
	
	/// <summary>
	/// Delete-then-insert keeps a single row for this level no matter how often it is called.
	/// </summary>
	public void SaveNewSolvedLevelToDB(){
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		String query = "Delete from SolvedLevels where category="+category+" and stage="+stage+" and level="+level;
		DatabaseHelper.ExecuteQuery(query);
		
		query = "Insert into SolvedLevels (category, stage, level)";
		query += " values ("+category+", "+stage+", "+level+")";
		DatabaseHelper.ExecuteQuery(query);
		
		DatabaseHelper.CloseSqlConnection();
	}
	
	public void SaveNewSolvedStageToDB(){
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		String query = "Delete from SolvedStages where category="+category+" and stage="+stage;
		DatabaseHelper.ExecuteQuery(query);

		query = "Insert into SolvedStages (category, stage)";
		query += " values ("+category+", "+stage+")";
		DatabaseHelper.ExecuteQuery(query);
		
		DatabaseHelper.CloseSqlConnection();
	}
	
	public void SaveNewSolvedCategoryToDB(){
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		String query = "Delete from SolvedCategories where category="+category;
		DatabaseHelper.ExecuteQuery(query);
		
		query = "Insert into SolvedCategories (category)";
		query += " values ("+category+")";
		DatabaseHelper.ExecuteQuery(query);
		
		DatabaseHelper.CloseSqlConnection();
	}
	
	/// <summary>
	/// Keyed on a fixed game_name, not on the category, stage or level fields.
	/// </summary>
	public void SaveNewSolvedGameToDB(){
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		String query = "Delete from SolvedGames where game_name='Light Puzzle'";
		DatabaseHelper.ExecuteQuery(query);

		query = "Insert into SolvedGames (game_name)";
		query += " values ('Light Puzzle')";
		DatabaseHelper.ExecuteQuery(query);
		
		DatabaseHelper.CloseSqlConnection();
	}

	public bool VerifyIfSolvedLevelFromDB(){
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		// COUNT(*) returns exactly one row even when nothing matches, so the unconditional Read is
		// valid; any count above zero means solved.
		String query = "Select COUNT(*) as NumberOfRows from SolvedLevels where category="+category+" and stage="+stage+" and level="+level;
		SqliteDataReader reader = DatabaseHelper.ExecuteQuery(query);
		
		reader.Read();
		int numberOfRows = int.Parse(reader["NumberOfRows"].ToString());

		reader.Close();
		DatabaseHelper.CloseSqlConnection();

		if(numberOfRows > 0){
			return true;
		}else{
			return false;
		}
	}

	public bool VerifyIfSolvedStageFromDB(){
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		String query = "Select COUNT(*) as NumberOfRows from SolvedStages where category="+category+" and stage="+stage;
		SqliteDataReader reader = DatabaseHelper.ExecuteQuery(query);
		
		reader.Read();
		int numberOfRows = int.Parse(reader["NumberOfRows"].ToString());

		reader.Close();
		DatabaseHelper.CloseSqlConnection();

		if(numberOfRows > 0){
			return true;
		}else{
			return false;
		}
	}

	public bool VerifyIfSolvedCategoryFromDB(){
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		String query = "Select COUNT(*) as NumberOfRows from SolvedCategories where category="+category;
		SqliteDataReader reader = DatabaseHelper.ExecuteQuery(query);
		
		reader.Read();
		int numberOfRows = int.Parse(reader["NumberOfRows"].ToString());

		reader.Close();
		DatabaseHelper.CloseSqlConnection();

		if(numberOfRows > 0){
			return true;
		}else{
			return false;
		}
	}

	public bool VerifyIfSolvedGameFromDB(){
		MyDatabaseManager DatabaseHelper = new MyDatabaseManager(MyGameConstants.DB_CONNECTION_STRING_FILE_GAMESTATE);
		// Counts every row in SolvedGames with no game_name filter, so any recorded row makes this
		// return true.
		String query = "Select COUNT(*) as NumberOfRows from SolvedGames";
		SqliteDataReader reader = DatabaseHelper.ExecuteQuery(query);
		
		reader.Read();
		int numberOfRows = int.Parse(reader["NumberOfRows"].ToString());

		reader.Close();
		DatabaseHelper.CloseSqlConnection();

		if(numberOfRows > 0){
			return true;
		}else{
			return false;
		}
	}
}
