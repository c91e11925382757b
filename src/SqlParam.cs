/*
 * Opens a new SQLite connection to GST.sqlite under the DATA folder for every call. Extra
 * arguments bind by position to @p0, @p1 and so on, so the SQL must name its placeholders in that
 * order.
 */
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace TalreFen
{
    // Runs the accounts and bank forms' SQL with its values bound as @p0, @p1, ...
    static class SqlParam
    {
        public static string connectionString = "Data Source=" + Application.StartupPath + "\\DATA\\GST.sqlite;Version=3;datetimeformat=CurrentCulture;";

        static SQLiteCommand Command(SQLiteConnection con, string sql, object[] v)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, con);
            // Argument i becomes @pi. The same placeholder may appear more than once in the SQL,
            // as the HSN/SAC lookup does with @p0.
            for (int i = 0; i < v.Length; i++) cmd.Parameters.AddWithValue("@p" + i, v[i]);
            return cmd;
        }

        public static DataTable Select(string sql, params object[] v)
        {
            DataTable dt = new DataTable();
            using (SQLiteConnection con = new SQLiteConnection(connectionString))
            using (SQLiteDataAdapter da = new SQLiteDataAdapter(Command(con, sql, v)))
                da.Fill(dt);
            return dt;
        }

        public static int Execute(string sql, params object[] v)
        {
            using (SQLiteConnection con = new SQLiteConnection(connectionString))
            {
                con.Open();
                // Returns the number of rows the statement changed.
                return Command(con, sql, v).ExecuteNonQuery();
            }
        }
    }
}
