/*
 * Gateway for table fkfswh; all behaviour comes from BllBase, key id.
 */
namespace Maticsoft.BLL
{
    public class PaymentMethodService : BllBase<Model.PaymentMethod>
    {
        public PaymentMethodService() : base("fkfswh") { }
    }
}
