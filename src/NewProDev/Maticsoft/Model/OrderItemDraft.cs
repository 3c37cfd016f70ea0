namespace Maticsoft.Model
{
    /// <summary>Row of table ddbmxls.</summary>
    public class OrderItemDraft : OrderItem
    {
    }
}
