namespace Maticsoft.BLL
{
    public class StockItemService : BllBase<Model.PriceBook>
    {
        public StockItemService() : base("jgb") { }
    }
}
