namespace Maticsoft.Model
{
    /// <summary>Row of table fkfswh.</summary>
    public class PaymentMethod
    {
        public string fkfsm { get; set; }
        public int id { get; set; }
    }
}
