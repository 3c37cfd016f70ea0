namespace Maticsoft.BLL
{
    public class DraftItemService : BllBase<Model.DraftItem>
    {
        public DraftItemService() : base("jhbmxls") { }
    }
}
