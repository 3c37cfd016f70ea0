namespace Maticsoft.Model
{
    /// <summary>Row of table jgbls.</summary>
    public class StockLog : PriceBook
    {
        public int pid { get; set; }
    }
}
