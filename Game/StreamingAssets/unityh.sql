-- Hint database (unityh.dll): number of hints used per level.
CREATE TABLE optionsState (category INTEGER, stage INTEGER, level INTEGER, options_states TEXT, options_answer_ids TEXT);
