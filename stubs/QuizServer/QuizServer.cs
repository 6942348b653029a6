// Stand-in for the quiz portal's web server (not its PHP pages): it answers the pages under /mobile/ and
// /code2learn/mcq_score.php that the game calls, on 127.0.0.1, from an SQLite database in memory that seed.sql
// (beside it) fills at start. Usage: mono QuizServer.exe PORT
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Mono.Data.Sqlite;

public class QuizServer
{
    const string Items = "(SELECT count(*) FROM scramble s WHERE s.act_id = a.act_id) + (SELECT count(*) FROM mcq m WHERE m.act_id = a.act_id)"
        + " + (SELECT count(*) FROM fillcode f WHERE f.act_id = a.act_id)";
    static readonly string[] Registration = { "stud_Email", "stud_Pwd", "stud_FirstName", "stud_LastName", "stud_Gnd", "stud_dob" };
    readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");
    readonly HttpListener listener = new HttpListener();
    readonly Random random = new Random();

    public QuizServer(int port)
    {
        db.Open();
        Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.sql")));
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        new QuizServer(int.Parse(args[0]));
        Console.WriteLine("Quiz portal stand-in on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    void Serve()
    {
        while (true)
        {
            var context = listener.GetContext();
            var request = context.Request;
            var post = request.HttpMethod == "POST";
            var fields = post ? HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd()) : request.QueryString;
            string body;
            try
            {
                body = Answer(request.Url.AbsolutePath, fields);
                context.Response.StatusCode = body == null ? 404 : 200;
            }
            catch (Exception e)
            {
                body = e.Message;
                context.Response.StatusCode = 500;
            }
            Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " " + context.Response.StatusCode);
            var bytes = Encoding.UTF8.GetBytes(body ?? "Not Found");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    string Answer(string page, NameValueCollection q)
    {
        switch (page)
        {
            case "/mobile/register.php":
                if (Registration.Any(f => string.IsNullOrEmpty(q[f])))
                {
                    return "1";
                }
                if (Rows("SELECT 1 FROM student WHERE stud_Email = @0", q["stud_Email"]).Count > 0)
                {
                    return "3";
                }
                Execute("INSERT INTO student (stud_Email, stud_Pwd, stud_FirstName, stud_LastName, stud_Gnd, stud_dob, club_ID)"
                    + " SELECT @0, @1, @2, @3, @4, @5, min(club_ID) FROM club", Registration.Select(f => q[f]).ToArray());
                return "0";
            case "/mobile/login.php":
                var user = Rows("SELECT stud_dataID, club_code, club_ID FROM student JOIN club USING (club_ID) WHERE stud_Email = @0 AND stud_Pwd = @1",
                    q["email"], q["pwd"]);
                if (q["javaability"] == null)
                {
                    return user.Count == 0 ? "2" : "0\t" + user[0]["stud_dataID"] + "\t" + user[0]["club_code"];
                }
                if (user.Count == 0)
                {
                    return "";
                }
                Execute("UPDATE student SET javaability = @0 WHERE stud_dataID = @1", q["javaability"], user[0]["stud_dataID"]);
                return Json("users", user);
            case "/mobile/getActivity.php":
                return Json("scores", Rows("SELECT act_id, act_name, act_Category, act_attempts FROM activity"
                    + " WHERE club_ID = (SELECT club_ID FROM student WHERE stud_dataID = @0)", q["stud_dataID"]));
            case "/mobile/getCount.php":
                if (q["quiz_ID"] == null)
                {
                    return Rows("SELECT coalesce(sum(" + Items + "), 0) AS items FROM activity a JOIN club USING (club_ID) WHERE club_code = @0",
                        q["club_Code"])[0]["items"];
                }
                var count = Rows("SELECT " + Items + " AS items, act_attempts <= (SELECT count(*) FROM attempt WHERE act_ID = a.act_id AND stud_ID = @1)"
                    + " AS used FROM activity a WHERE act_id = @0", q["quiz_ID"], q["stuD_ID"]);
                return count.Count == 0 || count[0]["items"] == "0" ? "" : count[0]["used"] == "1" ? "limit" : count[0]["items"];
            case "/mobile/getScramblequiz.php":
                var words = Rows("SELECT s_word AS scramble_Word, s_word, scramble_Clue, category FROM scramble WHERE act_id = @0", q["quiz_ID"]);
                foreach (var word in words)
                {
                    word["scramble_Word"] = new string(word["s_word"].OrderBy(letter => random.Next()).ToArray());
                }
                return Json("scores", words);
            case "/mobile/getMcq.php":
                return Json("scores", Rows("SELECT *, length(mcq_correctAnswer) AS flag FROM mcq WHERE act_id = @0", q["quiz_ID"]));
            case "/mobile/getFillCode.php":
                return Json("scores", Rows("SELECT * FROM fillcode WHERE act_id = @0", q["quiz_ID"]));
            case "/mobile/saveScore.php":
                Execute("INSERT INTO attempt VALUES (@0, @1, @2, @3, @4, @5, @6, @7, @8)", q["quiz_ID"], q["act_ID"], q["club_ID"], q["stud_ID"],
                    q["attempt_num"], q["attempt_score"], q["category"], q["game_Remembering"], q["game_Analytical"]);
                return "0";
            case "/mobile/saveJavaAbility.php":
                Execute("INSERT OR REPLACE INTO leaderboard VALUES (@0, @1, @2, @3, @4, @5)", q["fname"], q["mi"], q["lname"], q["JavaAbility"], q["free"], q["survival"]);
                return "0";
            case "/mobile/getLeaderBoards.php":
                return Json("users", Rows("SELECT first_name, middle_name, last_name, freeMode_Score FROM leaderboard ORDER BY freeMode_Score DESC"));
            case "/code2learn/mcq_score.php":
                return Execute("UPDATE student SET score = @1, javaability = @2 WHERE stud_dataID = @0", q["stud_dataID"], q["stud_Score"], q["stud_javaBility"]) == 1 ? "0" : "1";
        }
        return null;
    }

    SqliteCommand Command(string sql, object[] args)
    {
        var command = new SqliteCommand(sql, db);
        for (int i = 0; i < args.Length; i++)
        {
            command.Parameters.AddWithValue("@" + i, args[i]);
        }
        return command;
    }

    int Execute(string sql, params object[] args)
    {
        using (var command = Command(sql, args))
        {
            return command.ExecuteNonQuery();
        }
    }

    List<Dictionary<string, string>> Rows(string sql, params object[] args)
    {
        var rows = new List<Dictionary<string, string>>();
        using (var command = Command(sql, args))
        using (var reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                rows.Add(Enumerable.Range(0, reader.FieldCount).ToDictionary(reader.GetName, i => Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture)));
            }
        }
        return rows;
    }

    static string Json(string name, List<Dictionary<string, string>> rows)
    {
        return "{" + Quote(name) + ":[" + string.Join(",", rows.Select(row => "{" + string.Join(",", row.Select(f => Quote(f.Key) + ":" + Quote(f.Value))) + "}")) + "]}";
    }

    static string Quote(string text)
    {
        return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
    }
}
