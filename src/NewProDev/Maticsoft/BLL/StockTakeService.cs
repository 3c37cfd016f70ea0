/*
 * Gateway for table pypkb; all behaviour comes from BllBase, key id.
 */
namespace Maticsoft.BLL
{
    public class StockTakeService : BllBase<Model.StockTake>
    {
        public StockTakeService() : base("pypkb") { }
    }
}
