namespace Maticsoft.Model
{
    /// <summary>Row of table pypkls.</summary>
    public class pypkls : StockTakeLine
    {
    }
}
