/*
 * Gateway for table ddfhb, with only BllBase's operations, key id.
 */
namespace Maticsoft.BLL
{
    public class DeliveryManager : BllBase<Model.Delivery>
    {
        public DeliveryManager() : base("ddfhb") { }
    }
}
