/*
 * Gateway for table ddfhbmx; UpdateByPmbm sets pmmc, guige and caizhi wherever pmbm matches.
 */
namespace Maticsoft.BLL
{
    public class DeliveryDetail : BllBase<Model.DeliveryDetail>
    {
        public DeliveryDetail() : base("ddfhbmx") { }

        public bool UpdateByPmbm(Model.DeliveryDetail model)
        {
            return UpdateBy(model, "pmbm", "pmmc", "guige", "caizhi");
        }
    }
}
