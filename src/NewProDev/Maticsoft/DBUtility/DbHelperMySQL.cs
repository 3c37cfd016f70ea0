/*
 * Runs SQL against MySQL, opening a new connection for each call and disposing it before
 * returning, while BllBase builds the table SQL and passes values as MySqlParameter arrays.
 * SafeWhere rebuilds a filter text from outside, keeping only known model columns, operators,
 * keywords and re-escaped literals, and returns a fallback for anything else.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Maticsoft.DBUtility
{
    /// <summary>Runs SQL on the program's connection string; values go in as parameters.</summary>
    public static class DbHelperMySQL
    {
        /// <summary>
        /// Read from configuration on every access, so a missing ConnectionString entry throws only
        /// when the first query runs.
        /// </summary>
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString; }
        }

        public static DataSet Query(string sql, params MySqlParameter[] parameters)
        {
            using (var conn = new MySqlConnection(ConnectionString))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                var ds = new DataSet();
                // Fill opens and closes the connection itself, which is why no Open call comes
                // first; the first result set lands in Tables[0].
                new MySqlDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }

        public static int ExecuteSql(string sql, params MySqlParameter[] parameters)
        {
            using (var conn = new MySqlConnection(ConnectionString))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                conn.Open();
                // Returns the affected-row count, which BllBase's Update, UpdateBy and Delete
                // compare with zero.
                return cmd.ExecuteNonQuery();
            }
        }

        public static object GetSingle(string sql, params MySqlParameter[] parameters)
        {
            using (var conn = new MySqlConnection(ConnectionString))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                conn.Open();
                object o = cmd.ExecuteScalar();
                // NULL becomes null, and Convert.ToInt32 turns null into 0, so callers such as
                // GetCount and Add get 0 rather than an exception.
                return o == DBNull.Value ? null : o;
            }
        }

        /// <summary>
        /// At each position the alternatives are tried left to right: whitespace, a quoted value
        /// with '' for an inner quote, an integer or decimal, an identifier with at most one alias
        /// prefix, then operators, with two-character forms listed before single ones so that &lt;=
        /// stays whole.
        /// </summary>
        private static readonly Regex ConditionPart = new Regex(@"\s+|'(?:[^']|'')*'|\d+(?:\.\d+)?|[A-Za-z_]\w*(?:\.[A-Za-z_]\w*)?|<=|>=|<>|!=|[=<>(),]");
        /// <summary>
        /// Identifiers found here, compared after lower-casing, pass through unquoted and without a
        /// column check.
        /// </summary>
        private static readonly string[] ConditionWords = { "and", "or", "not", "like", "in", "is", "null", "between" };

        /// <summary>
        /// A search condition carried in from outside (a link's TiaoJian), rebuilt part by part: the columns of the
        /// given models (also as alias.column), comparisons, and/or/not, like, in, between, is null, numbers and quoted
        /// values, each value escaped by the driver. Anything else gives back the fallback.
        /// </summary>
        public static string SafeWhere(string condition, string fallback, params Type[] models)
        {
            condition = condition ?? "";
            var sql = new StringBuilder();
            int at = 0;
            // Parts must follow one another with no gap, so the first character that no
            // alternative covers ends the loop, and the length check at the end then returns
            // fallback; an unterminated quote ends it the same way.
            for (Match m = ConditionPart.Match(condition); m.Success && m.Index == at; m = m.NextMatch())
            {
                string part = m.Value;
                at += part.Length;
                if (part.Trim().Length == 0) continue;
                // The outer quotes are removed and doubled quotes undone, then the driver escapes
                // the text and new quotes are added.
                if (part[0] == '\'')
                    part = "'" + MySqlHelper.EscapeString(part.Substring(1, part.Length - 2).Replace("''", "'")) + "'";
                else if ((char.IsLetter(part[0]) || part[0] == '_') && !ConditionWords.Contains(part.ToLowerInvariant()))
                {
                    // Only the name after the dot is checked, case-insensitively, against the
                    // given models' properties; for example a.pmbm checks pmbm.
                    string column = part.Split('.').Last();
                    if (!models.Any(t => t.GetProperty(column, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null))
                        return fallback;
                    // For example a.pmbm becomes `a`.`pmbm`.
                    part = "`" + part.Replace(".", "`.`") + "`";
                }
                sql.Append(' ').Append(part);
            }
            // For example a.pmbm='x' and id>3 gives " `a`.`pmbm` = 'x' and `id` > 3", with a
            // leading space; an empty or null condition gives an empty string, not fallback.
            return at == condition.Length ? sql.ToString() : fallback;
        }
    }
}
