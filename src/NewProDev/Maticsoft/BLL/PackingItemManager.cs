namespace Maticsoft.BLL
{
    public class PackingItemManager : BllBase<Model.PackingItem>
    {
        public PackingItemManager() : base("pypkb") { }
    }
}
