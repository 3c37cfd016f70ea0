namespace Maticsoft.Model
{
    /// <summary>Row of table zkbmxls.</summary>
    public class TransferItemDraft : TransferItem
    {
    }
}
