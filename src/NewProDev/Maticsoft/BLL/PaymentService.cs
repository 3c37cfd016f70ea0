/*
 * Gateway for table jhfkb; UpdateByThdw sets thdwmc on every row with the model's thdw.
 */
namespace Maticsoft.BLL
{
    public class PaymentService : BllBase<Model.Payment>
    {
        public PaymentService() : base("jhfkb") { }

        public bool UpdateByThdw(Model.Payment model)
        {
            return UpdateBy(model, "thdw", "thdwmc");
        }
    }
}
