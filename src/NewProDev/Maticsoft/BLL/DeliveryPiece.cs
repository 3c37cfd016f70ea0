/*
 * Gateway for table ddfhbmxzc; UpdateByPmbm sets four name columns on every row sharing pmbm.
 */
namespace Maticsoft.BLL
{
    public class DeliveryPiece : BllBase<Model.DeliveryPiece>
    {
        public DeliveryPiece() : base("ddfhbmxzc") { }

        public bool UpdateByPmbm(Model.DeliveryPiece model)
        {
            return UpdateBy(model, "pmbm", "pmmc", "guige", "caizhi", "chandi");
        }
    }
}
