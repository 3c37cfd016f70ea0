// Stand-in for CNVP.Framework (a data-access helper library): runs raw SQL on the web app's
// "ConnectionString" (MariaDB through MySqlConnector) and hands back DataSets / DataTables.
using System;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace CNVP.Framework
{
    /// <summary>Where the stand-in finds its database: Web.config's connection string "ConnectionString".</summary>
    public static class DbSettings
    {
        public const string ConnectionStringName = "ConnectionString";

        public static string ConnectionString
        {
            get
            {
                ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[ConnectionStringName];
                if (settings == null || string.IsNullOrEmpty(settings.ConnectionString))
                    throw new ConfigurationErrorsException("No connection string named '" + ConnectionStringName + "' in the configuration.");
                return settings.ConnectionString;
            }
        }
    }
}

namespace CNVP.Framework.Helper
{
    public static class DbHelper
    {
        /// <summary>Runs the SQL and returns every result set it yields, one table each.</summary>
        public static DataSet ExecuteDataSet(string sql)
        {
            if (sql == null) throw new ArgumentNullException("sql");
            using (MySqlConnection conn = new MySqlConnection(DbSettings.ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                return ds;
            }
        }
    }

    public interface IDataBaseQuery
    {
        /// <summary>Runs the SQL and returns its first result set (an empty table if it yields none).</summary>
        DataTable ExecuteTable(string sql);
    }

    public sealed class DataFactory : IDataBaseQuery
    {
        private static readonly DataFactory instance = new DataFactory();

        private DataFactory() { }

        public static DataFactory Instance
        {
            get { return instance; }
        }

        public DataTable ExecuteTable(string sql)
        {
            DataSet ds = DbHelper.ExecuteDataSet(sql);
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }
    }
}
