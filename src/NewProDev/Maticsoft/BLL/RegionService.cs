/*
 * Gateway for table qywh; all behaviour comes from BllBase, key id.
 */
namespace Maticsoft.BLL
{
    public class RegionService : BllBase<Model.Region>
    {
        public RegionService() : base("qywh") { }
    }
}
