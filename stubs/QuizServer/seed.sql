-- The quiz portal stand-in's data: its tables and a seed (club 18050, a student in it, three activities; club 18051, one activity).
CREATE TABLE club (club_ID INTEGER PRIMARY KEY, club_code TEXT NOT NULL);
CREATE TABLE student (stud_dataID INTEGER PRIMARY KEY, stud_Email TEXT NOT NULL UNIQUE, stud_Pwd TEXT NOT NULL, stud_FirstName TEXT,
  stud_LastName TEXT, stud_Gnd INTEGER, stud_dob TEXT, club_ID INTEGER, javaability INTEGER DEFAULT 0, score INTEGER DEFAULT 0);
CREATE TABLE activity (act_id INTEGER PRIMARY KEY, club_ID INTEGER, act_name TEXT, act_Category TEXT, act_attempts INTEGER);
CREATE TABLE scramble (act_id INTEGER, s_word TEXT, scramble_Clue TEXT, category TEXT);
CREATE TABLE mcq (act_id INTEGER, mcq_question TEXT, mcq_choiceA TEXT, mcq_choiceB TEXT, mcq_choiceC TEXT, mcq_choiceD TEXT,
  mcq_correctAnswer TEXT, category TEXT);
CREATE TABLE fillcode (act_id INTEGER, question_codeQ TEXT, code_ans1 TEXT, code_ans2 TEXT, code_ans3 TEXT, code_ans4 TEXT,
  code_ans5 TEXT, code_ans6 TEXT, code_ans7 TEXT, code_ans8 TEXT, code_ans9 TEXT, code_ans10 TEXT, q_codeitem INTEGER, category TEXT);
CREATE TABLE attempt (quiz_ID INTEGER, act_ID INTEGER, club_ID INTEGER, stud_ID INTEGER, attempt_num INTEGER, attempt_score INTEGER,
  category TEXT, game_Remembering INTEGER, game_Analytical INTEGER);
CREATE TABLE leaderboard (first_name TEXT, middle_name TEXT, last_name TEXT, JavaAbility INTEGER, freeMode_Score INTEGER,
  survival_Score INTEGER, PRIMARY KEY (first_name, middle_name, last_name));

INSERT INTO club VALUES (1, '18050'), (2, '18051');
INSERT INTO student (stud_dataID, stud_Email, stud_Pwd, stud_FirstName, stud_LastName, stud_Gnd, stud_dob, club_ID)
  VALUES (1, 'ana@school.example', 'javajava', 'Ana', 'Cruz', 1, '2005-04-01', 1);
INSERT INTO activity VALUES (1, 1, 'Java Basics', 'Remembering', 3), (2, 1, 'Loops', 'Analytical', 1), (3, 1, 'Objects', 'Remembering', 2),
  (4, 2, 'Keywords', 'Remembering', 1);
INSERT INTO scramble VALUES (1, 'java', 'The language this game teaches', 'Remembering'), (1, 'class', 'A blueprint for objects', 'Remembering'),
  (2, 'while', 'Loops as long as its condition holds', 'Analytical'), (2, 'break', 'Leaves a loop at once', 'Remembering');
INSERT INTO mcq VALUES
  (1, 'Which of these are primitive types?', 'int', 'String', 'boolean', 'Scanner', 'AC', 'Remembering'),
  (1, 'Which method starts a Java program?', 'start', 'main', 'run', 'init', 'B', 'Remembering'),
  (2, 'How often does for (int i = 0; i < 3; i++) loop?', '2', '4', '0', '3', 'D', 'Analytical'),
  (2, 'Which loop runs its body at least once?', 'do-while', 'for', 'while', 'none', 'A', 'Remembering'),
  (4, 'Which keyword makes a new object?', 'class', 'new', 'this', 'void', 'B', 'Remembering'),
  (4, 'Which of these are loops?', 'if', 'for', 'switch', 'while', 'BD', 'Remembering');
INSERT INTO fillcode VALUES
  (1, 'public static void _1_(String[] args) {
    System.out._2_("Hello");
}', 'main', 'println;print', '', '', '', '', '', '', '', '', 2, 'Remembering'),
  (2, 'int total = 0;
_1_ (int i = 0; i < 3; i++) {
    total _2_ i;
}', 'for', '+=', '', '', '', '', '', '', '', '', 2, 'Analytical');
INSERT INTO leaderboard VALUES ('Ben', 'A', 'Reyes', 120, 90, 40), ('Carla', 'M', 'Santos', 300, 150, 80);
