/*
 * Gateway for table khgl, inheriting all operations from BllBase, key id.
 */
namespace Maticsoft.BLL
{
    public class CustomerService : BllBase<Model.Customer>
    {
        public CustomerService() : base("khgl") { }
    }
}
