/*
 * Gateway for table ddb; UpdateByThdw rewrites thdwmc on all rows sharing thdw.
 */
namespace Maticsoft.BLL
{
    public class Order : BllBase<Model.Order>
    {
        public Order() : base("ddb") { }

        public bool UpdateByThdw(Model.Order model)
        {
            return UpdateBy(model, "thdw", "thdwmc");
        }
    }
}
