namespace Maticsoft.Model
{
    /// <summary>Row of table jhbmxls.</summary>
    public class PurchaseDetailDraft : PurchaseDetail
    {
    }
}
