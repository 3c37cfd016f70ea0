/*
 * Gateway for table pmwh; all behaviour comes from BllBase, key id.
 */
namespace Maticsoft.BLL
{
    public class ProductService : BllBase<Model.Product>
    {
        public ProductService() : base("pmwh") { }
    }
}
