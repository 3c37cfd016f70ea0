namespace Maticsoft.Model
{
    /// <summary>Row of table ckbmxls.</summary>
    public class ckbmxls : CheckoutModel
    {
    }
}
