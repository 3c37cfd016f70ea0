using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Maticsoft.DBUtility;
using MySqlConnector;

namespace Maticsoft.BLL
{
    /// <summary>
    /// Table gateway shared by every BLL class: maps the public properties of a Model class
    /// to the columns of one table. WHERE and ORDER strings come from the pages as they are.
    /// </summary>
    public abstract class BllBase<T> where T : new()
    {
        private static readonly PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.CanWrite).ToArray();
        private readonly string table;
        private readonly string key;

        protected BllBase(string table, string key = "id")
        {
            this.table = table;
            this.key = key;
        }

        private static string Where(string strWhere)
        {
            return string.IsNullOrWhiteSpace(strWhere) ? "" : " where " + strWhere;
        }

        private static object ToDb(object value)
        {
            if (value == null) return "";
            if (value is DateTime && (DateTime)value == DateTime.MinValue) return DBNull.Value;
            return value;
        }

        private static T ToModel(DataRow row)
        {
            var model = new T();
            foreach (var p in Props)
            {
                if (!row.Table.Columns.Contains(p.Name) || row[p.Name] == DBNull.Value) continue;
                p.SetValue(model, Convert.ChangeType(row[p.Name], p.PropertyType));
            }
            return model;
        }

        private List<T> Select(string sql, params MySqlParameter[] parameters)
        {
            return DbHelperMySQL.Query(sql, parameters).Tables[0].Rows.Cast<DataRow>().Select(ToModel).ToList();
        }

        public int GetCount(string strWhere)
        {
            return Convert.ToInt32(DbHelperMySQL.GetSingle("select count(1) from `" + table + "`" + Where(strWhere)));
        }

        /// <summary>One page of rows; pageIndex starts at 1; desc (the usual paging order flag: true = descending) orders the field;
        /// values the WHERE string names as @parameters come in parameters.</summary>
        public List<T> GetPageList(int pageSize, int pageIndex, string orderField, bool desc, string strWhere, params MySqlParameter[] parameters)
        {
            long offset = (long)Math.Max(pageIndex - 1, 0) * pageSize;
            return Select("select * from `" + table + "`" + Where(strWhere) + " order by " + orderField + (desc ? " desc" : " asc")
                + " limit " + offset + "," + pageSize, parameters);
        }

        /// <summary>A condition carried in from outside, kept to this table's columns and driver-escaped values (DbHelperMySQL.SafeWhere).</summary>
        public string SafeWhere(string condition, string fallback)
        {
            return DbHelperMySQL.SafeWhere(condition, fallback, typeof(T));
        }

        public T GetModel(int id)
        {
            return Select("select * from `" + table + "` where `" + key + "`=@id", new MySqlParameter("@id", id)).FirstOrDefault();
        }

        public List<T> GetModelList(string strWhere)
        {
            return Select("select * from `" + table + "`" + Where(strWhere));
        }

        public DataSet GetList(string strWhere)
        {
            return DbHelperMySQL.Query("select * from `" + table + "`" + Where(strWhere));
        }

        /// <summary>Inserts every column but the key; returns the new key.</summary>
        public int Add(T model)
        {
            var cols = Props.Where(p => !p.Name.Equals(key, StringComparison.OrdinalIgnoreCase)).ToArray();
            string sql = "insert into `" + table + "` (" + string.Join(",", cols.Select(p => "`" + p.Name + "`")) + ") values ("
                + string.Join(",", cols.Select(p => "@" + p.Name)) + "); select last_insert_id();";
            return Convert.ToInt32(DbHelperMySQL.GetSingle(sql, cols.Select(p => new MySqlParameter("@" + p.Name, ToDb(p.GetValue(model)))).ToArray()));
        }

        /// <summary>Writes every column of the row with the model's key.</summary>
        public bool Update(T model)
        {
            var k = Props.First(p => p.Name.Equals(key, StringComparison.OrdinalIgnoreCase));
            return UpdateBy(model, k.Name, Props.Where(p => p != k).Select(p => p.Name).ToArray());
        }

        public bool Delete(int id)
        {
            return DbHelperMySQL.ExecuteSql("delete from `" + table + "` where `" + key + "`=@id", new MySqlParameter("@id", id)) > 0;
        }

        /// <summary>Sets only the named columns on the rows whose whereColumn equals the model's value.</summary>
        protected bool UpdateBy(T model, string whereColumn, params string[] columns)
        {
            Func<string, MySqlParameter> param = name => new MySqlParameter("@" + name, ToDb(typeof(T).GetProperty(name).GetValue(model)));
            string sql = "update `" + table + "` set " + string.Join(",", columns.Select(c => "`" + c + "`=@" + c))
                + " where `" + whereColumn + "`=@" + whereColumn;
            return DbHelperMySQL.ExecuteSql(sql, columns.Concat(new[] { whereColumn }).Select(param).ToArray()) > 0;
        }
    }
}
