/*
 * Gateway for table kfwh; all behaviour comes from BllBase, key id.
 */
namespace Maticsoft.BLL
{
    public class WarehouseService : BllBase<Model.Warehouse>
    {
        public WarehouseService() : base("kfwh") { }
    }
}
