using System.Data;
using Maticsoft.DBUtility;

namespace Maticsoft.BLL
{
    /// <summary>Material master table ly_inma0010, read as a DataSet only.</summary>
    public class ly_inma0010
    {
        public DataSet GetList(string strWhere)
        {
            return DbHelperMySQL.Query("select * from `ly_inma0010`" + (string.IsNullOrWhiteSpace(strWhere) ? "" : " where " + strWhere));
        }
    }
}
