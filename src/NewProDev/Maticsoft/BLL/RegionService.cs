namespace Maticsoft.BLL
{
    public class RegionService : BllBase<Model.Enterprise>
    {
        public RegionService() : base("qywh") { }
    }
}
