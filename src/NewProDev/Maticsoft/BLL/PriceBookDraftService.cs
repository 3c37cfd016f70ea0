/*
 * Gateway for the work table jgbls, with one-column updates that each match on id and a call that
 * empties the whole table.
 */
using Maticsoft.DBUtility;

namespace Maticsoft.BLL
{
    public class PriceBookDraftService : BllBase<Model.PriceBookDraft>
    {
        public PriceBookDraftService() : base("jgbls") { }

        /// <summary>Empties the work copy of the price table (the callers pass 0).</summary>
        public bool DeleteAll(int id)
        {
            // ExecuteNonQuery returns the number of deleted rows, which is never negative, so this
            // is true even when the table was already empty.
            return DbHelperMySQL.ExecuteSql("delete from `jgbls`") >= 0;
        }

        /// <summary>
        /// Each UpdateX below writes a single column, taken from the same-named model property, on
        /// the row whose id equals model.id.
        /// </summary>
        public bool Updatewj(Model.PriceBookDraft model)
        {
            return UpdateBy(model, "id", "wj");
        }

        public bool Updatejsj(Model.PriceBookDraft model)
        {
            return UpdateBy(model, "id", "jsj");
        }

        public bool Updatebdsm(Model.PriceBookDraft model)
        {
            return UpdateBy(model, "id", "bdsm");
        }

        public bool Updatekc(Model.PriceBookDraft model)
        {
            return UpdateBy(model, "id", "kc");
        }

        /// <summary>
        /// Writes the rqbm column from the model's rqbm property.
        /// </summary>
        public bool Updatezxrq(Model.PriceBookDraft model)
        {
            return UpdateBy(model, "id", "rqbm");
        }
    }
}
