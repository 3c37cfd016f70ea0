/*
 * Gateway for table ddbmx, plus two updates, one matching on thdw and one on pmbm, each touching
 * every matching row.
 */
namespace Maticsoft.BLL
{
    public class OrderItemService : BllBase<Model.OrderItem>
    {
        public OrderItemService() : base("ddbmx") { }

        public bool UpdateByThdw(Model.OrderItem model)
        {
            return UpdateBy(model, "thdw", "thdwmc");
        }

        public bool UpdateByPmbm(Model.OrderItem model)
        {
            return UpdateBy(model, "pmbm", "pmmc", "guige", "caizhi", "chandi", "pinji");
        }
    }
}
