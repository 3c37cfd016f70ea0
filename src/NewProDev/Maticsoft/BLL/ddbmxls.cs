namespace Maticsoft.BLL
{
    public class ddbmxls : BllBase<Model.OrderItemSummary>
    {
        public ddbmxls() : base("ddbmxls") { }
    }
}
