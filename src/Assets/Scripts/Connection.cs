/// <summary>
/// Holds the signed-in player's id, email, group code, score and Java ability as static fields; a
/// non-empty id counts as logged in, and LogOut clears all five.
/// </summary>
public class Connection
{
    public static string id;
    public static string email;
    public static string groupCode;
    public static int score;
    public static int javaAbility;

    public static bool isLoggedIn
    {
        get { return !string.IsNullOrEmpty(id); }
    }

    public static void LogOut()
    {
        id = null;
        email = null;
        groupCode = null;
        score = 0;
        javaAbility = 0;
    }
}
