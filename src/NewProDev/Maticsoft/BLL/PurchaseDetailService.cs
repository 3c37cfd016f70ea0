/*
 * Gateway for table jhbmx; one update matches on jhdw and writes jhdwmc, the other matches on pmbm
 * and writes five name columns.
 */
namespace Maticsoft.BLL
{
    public class PurchaseDetailService : BllBase<Model.PurchaseDetail>
    {
        public PurchaseDetailService() : base("jhbmx") { }

        public bool UpdateByThdw(Model.PurchaseDetail model)
        {
            return UpdateBy(model, "jhdw", "jhdwmc");
        }

        public bool UpdateByPmbm(Model.PurchaseDetail model)
        {
            return UpdateBy(model, "pmbm", "pmmc", "guige", "caizhi", "chandi", "pymc");
        }
    }
}
