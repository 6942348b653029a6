-- The game's own database, code2learndb.db: the build makes it from this file.
CREATE TABLE qscram (scramble_ID INTEGER PRIMARY KEY, s_word TEXT NOT NULL, scramble_Clue TEXT NOT NULL, level INTEGER NOT NULL);
INSERT INTO qscram VALUES
(1, 'java', 'The language this game teaches', 1),
(2, 'class', 'A blueprint for objects', 2),
(3, 'string', 'The type of a text value', 3),
(4, 'int', 'The type of a whole number', 1),
(5, 'static', 'Belongs to the class, not to an object', 2),
(6, 'public', 'Seen by every class', 3),
(7, 'void', 'What a method that returns nothing returns', 1),
(8, 'boolean', 'The type of true and false', 2),
(9, 'import', 'Brings in a class from a package', 3);

CREATE TABLE questionmcq (mcq_ID INTEGER PRIMARY KEY, mcq_question TEXT NOT NULL, mcq_choiceA TEXT NOT NULL, mcq_choiceB TEXT NOT NULL,
  mcq_choiceC TEXT NOT NULL, mcq_choiceD TEXT NOT NULL, category TEXT NOT NULL, mcq_correctAnswer TEXT NOT NULL, button_lvl INTEGER NOT NULL);
INSERT INTO questionmcq VALUES
(1, 'Which keyword declares a class?', 'class', 'new', 'void', 'int', 'Remembering', 'A', 1),
(2, 'Which type holds a whole number?', 'String', 'boolean', 'int', 'char', 'Remembering', 'C', 1),
(3, 'Which method starts a Java program?', 'start', 'main', 'run', 'init', 'Remembering', 'B', 1),
(4, 'Which keyword makes a new object?', 'class', 'this', 'new', 'static', 'Remembering', 'C', 2),
(5, 'What is 7 / 2 in Java?', '3.5', '3', '4', '3.0', 'Analytical', 'B', 2),
(6, 'Which loop checks its condition after its body?', 'for', 'while', 'do-while', 'if', 'Remembering', 'C', 3),
(7, 'What does "ab".length() give?', '1', '3', 'ab', '2', 'Analytical', 'D', 3);

CREATE TABLE qfillcode (fill_ID INTEGER PRIMARY KEY, question_codeQ TEXT NOT NULL,
  code_ans1 TEXT NOT NULL, code_ans2 TEXT NOT NULL, code_ans3 TEXT NOT NULL, code_ans4 TEXT NOT NULL, code_ans5 TEXT NOT NULL,
  code_ans6 TEXT NOT NULL, code_ans7 TEXT NOT NULL, code_ans8 TEXT NOT NULL, code_ans9 TEXT NOT NULL, code_ans10 TEXT NOT NULL,
  q_codeitem INTEGER NOT NULL, button_lvl INTEGER NOT NULL);
INSERT INTO qfillcode VALUES
(1, 'public static void _1_(String[] args) {
    System.out._2_("Hello");
}', 'main', 'println;print', '', '', '', '', '', '', '', '', 2, 1),
(2, 'int total = 0;
_1_ (int i = 0; i < 3; i++) {
    total _2_ i;
}', 'for', '+=', '', '', '', '', '', '', '', '', 2, 2),
(3, '_1_ name = "Java";
int size = name._2_();
boolean four = size _3_ 4;', 'String', 'length', '==', '', '', '', '', '', '', '', 3, 3);
