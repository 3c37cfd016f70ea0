/*
 * Gateway for table kcb; UpdateByPmbm copies five descriptive columns to all rows sharing pmbm.
 */
namespace Maticsoft.BLL
{
    public class InventoryBll : BllBase<Model.Inventory>
    {
        public InventoryBll() : base("kcb") { }

        public bool UpdateByPmbm(Model.Inventory model)
        {
            return UpdateBy(model, "pmbm", "pmmc", "guige", "caizhi", "chandi", "pinji");
        }
    }
}
