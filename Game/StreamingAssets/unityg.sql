-- Game-state database (unityg.dll): solved levels, stages, categories, the game, and the last level played.
CREATE TABLE SolvedLevels (category INTEGER, stage INTEGER, level INTEGER);
CREATE TABLE SolvedStages (category INTEGER, stage INTEGER);
CREATE TABLE SolvedCategories (category INTEGER);
CREATE TABLE SolvedGames (game_name TEXT);
CREATE TABLE LastPlayLevel (category INTEGER, stage INTEGER, level INTEGER);
