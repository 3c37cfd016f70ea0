using Maticsoft.DBUtility;

namespace Maticsoft.BLL
{
    public class StockLogService : BllBase<Model.StockLog>
    {
        public StockLogService() : base("jgbls") { }

        /// <summary>Empties the work copy of the price table (the callers pass 0).</summary>
        public bool DeleteAll(int id)
        {
            return DbHelperMySQL.ExecuteSql("delete from `jgbls`") >= 0;
        }

        public bool Updatewj(Model.StockLog model)
        {
            return UpdateBy(model, "id", "wj");
        }

        public bool Updatejsj(Model.StockLog model)
        {
            return UpdateBy(model, "id", "jsj");
        }

        public bool Updatebdsm(Model.StockLog model)
        {
            return UpdateBy(model, "id", "bdsm");
        }

        public bool Updatekc(Model.StockLog model)
        {
            return UpdateBy(model, "id", "kc");
        }

        public bool Updatezxrq(Model.StockLog model)
        {
            return UpdateBy(model, "id", "rqbm");
        }
    }
}
