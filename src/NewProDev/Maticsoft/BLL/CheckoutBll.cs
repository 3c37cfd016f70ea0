/*
 * Gateway for table ckbmx, keyed on id through BllBase.
 */
namespace Maticsoft.BLL
{
    public class CheckoutBll : BllBase<Model.CheckoutModel>
    {
        public CheckoutBll() : base("ckbmx") { }

        public bool UpdateByThdw(Model.CheckoutModel model)
        {
            return UpdateBy(model, "thdw", "thdwmc");
        }

        /// <summary>
        /// Copies pmmc, guige, caizhi, chandi and pinji onto every row sharing the model's pmbm.
        /// </summary>
        public bool UpdateByPmbm(Model.CheckoutModel model)
        {
            return UpdateBy(model, "pmbm", "pmmc", "guige", "caizhi", "chandi", "pinji");
        }
    }
}
