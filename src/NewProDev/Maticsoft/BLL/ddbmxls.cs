/*
 * Gateway for table ddbmxls, mapped onto the OrderItemDraft model.
 */
namespace Maticsoft.BLL
{
    public class ddbmxls : BllBase<Model.OrderItemDraft>
    {
        public ddbmxls() : base("ddbmxls") { }
    }
}
