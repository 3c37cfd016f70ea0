/*
 * Gateway for table pypkmx; UpdateByPmbm rewrites pmmc, guige, caizhi and chandi on rows sharing
 * pmbm.
 */
namespace Maticsoft.BLL
{
    public class StockTakeLineService : BllBase<Model.StockTakeLine>
    {
        public StockTakeLineService() : base("pypkmx") { }

        public bool UpdateByPmbm(Model.StockTakeLine model)
        {
            return UpdateBy(model, "pmbm", "pmmc", "guige", "caizhi", "chandi");
        }
    }
}
