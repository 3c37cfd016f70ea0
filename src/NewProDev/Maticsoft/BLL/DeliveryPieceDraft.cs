/*
 * Gateway for table ddfhbmxzcls over the DeliveryPieceDraft model, key id.
 */
namespace Maticsoft.BLL
{
    public class DeliveryPieceDraft : BllBase<Model.DeliveryPieceDraft>
    {
        public DeliveryPieceDraft() : base("ddfhbmxzcls") { }
    }
}
