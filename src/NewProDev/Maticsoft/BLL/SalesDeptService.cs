/*
 * Gateway for table xsbwh, inheriting every BllBase operation, key id.
 */
namespace Maticsoft.BLL
{
    public class SalesDeptService : BllBase<Model.SalesDept>
    {
        public SalesDeptService() : base("xsbwh") { }
    }
}
