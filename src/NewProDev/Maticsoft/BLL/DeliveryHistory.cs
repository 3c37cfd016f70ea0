namespace Maticsoft.BLL
{
    public class DeliveryHistory : BllBase<Model.DeliveryHistory>
    {
        public DeliveryHistory() : base("ddfhbmxzcls") { }
    }
}
