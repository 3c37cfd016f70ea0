/*
 * Gateway for table zkbmx with two updates: one matches on pmbm, the other matches on zrpmbm and
 * writes the zr-prefixed name columns.
 */
namespace Maticsoft.BLL
{
    public class TransferItemService : BllBase<Model.TransferItem>
    {
        public TransferItemService() : base("zkbmx") { }

        public bool UpdateByPmbm(Model.TransferItem model)
        {
            return UpdateBy(model, "pmbm", "pmmc", "guige", "caizhi", "chandi");
        }

        public bool UpdateByZrPmbm(Model.TransferItem model)
        {
            return UpdateBy(model, "zrpmbm", "zrpmmc", "zrguige", "zrcaizhi");
        }
    }
}
