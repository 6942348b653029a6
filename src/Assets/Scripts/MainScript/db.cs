/*
 * Provides SQLite access to the local code2learndb database file in the Plugins folder under
 * Application.dataPath. Each method opens its own connection in a using block and assigns the
 * shared dbconn and dbcmd fields. It binds values through AddParameter and runs one statement: an
 * insert, update or delete on Usersinfo, or a read on qscram. Start builds the connection string
 * and runs readers for the row whose scramble_ID equals the WeLevel preference, logging the word
 * of each match.
 */
using UnityEngine;
using System.Data;
using Mono.Data.Sqlite;
using UnityEngine.UI;

public class db : MonoBehaviour
{

    string conn;
    string sqlQuery;
    IDbConnection dbconn;
    IDbCommand dbcmd;

    // Use this for initialization
    void Start()
    {
        // Mono.Data.Sqlite takes the file path after the URI=file: prefix.
        conn = "URI=file:" + Application.dataPath + "/Plugins/code2learndb.db";
        readers("" + PlayerPrefs.GetInt("WeLevel"));

    }


    void insertvalue(string name, string email, string address)
    {
        using (dbconn = new SqliteConnection(conn))
        {
            dbconn.Open();

            dbcmd = dbconn.CreateCommand();
            sqlQuery = "insert into Usersinfo (Name, Email, Address) values (@name, @email, @address)";

            dbcmd.CommandText = sqlQuery;
            AddParameter(dbcmd, "@name", name);
            AddParameter(dbcmd, "@email", email);
            AddParameter(dbcmd, "@address", address);
            // ExecuteScalar runs the insert; nothing is read back from it.
            dbcmd.ExecuteScalar();

            dbconn.Close();
        }

    }

    void Deletevalue(int id)
    {
        using (dbconn = new SqliteConnection(conn))
        {
            dbconn.Open();

            dbcmd = dbconn.CreateCommand();
            sqlQuery = "Delete from Usersinfo WHERE ID=@id";

            dbcmd.CommandText = sqlQuery;
            AddParameter(dbcmd, "@id", id);
            // An id with no matching row deletes nothing and raises no error.
            dbcmd.ExecuteScalar();

            dbconn.Close();
        }

    }

    void Updatevalue(string name, string email, string address, int id)
    {
        using (dbconn = new SqliteConnection(conn))
        {
            dbconn.Open();

            dbcmd = dbconn.CreateCommand();
            sqlQuery = "UPDATE Usersinfo set Name=@name, Email=@email, Address=@address WHERE ID=@id ";

            dbcmd.CommandText = sqlQuery;
            AddParameter(dbcmd, "@name", name);
            AddParameter(dbcmd, "@email", email);
            AddParameter(dbcmd, "@address", address);
            // Parameter names must match the @ placeholders in the SQL text, one for each
            // placeholder.
            AddParameter(dbcmd, "@id", id);
            dbcmd.ExecuteScalar();

            dbconn.Close();
        }

    }

    void readers(string id)
    {
        using (dbconn = new SqliteConnection(conn))
        {
            dbconn.Open();

            dbcmd = dbconn.CreateCommand();
            sqlQuery = "SELECT * FROM qscram where scramble_ID = @id";

            dbcmd.CommandText = sqlQuery;
            AddParameter(dbcmd, "@id", id);
           
            IDataReader reader = dbcmd.ExecuteReader();
            while (reader.Read())
            {


                // SELECT * returns columns by position, so column 1 is read as the word and column
                // 2 as the clue; changing the column order of qscram changes what is read.
                string word = reader.GetString(1);
                string clue = reader.GetString(2);




                Debug.Log("value= " + word + "");


            }
            reader.Close();
            reader = null;
            dbcmd.Dispose();
            dbcmd = null;
            dbconn.Close();
            dbconn = null;
        }

    }

    /// <summary>
    /// Creates a parameter on the command, so values are bound separately instead of being joined
    /// into the SQL text.
    /// </summary>
    void AddParameter(IDbCommand command, string name, object value)
    {
        IDbDataParameter parameter = command.CreateParameter();
        parameter.ParameterName = name;
        parameter.Value = value;
        command.Parameters.Add(parameter);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
