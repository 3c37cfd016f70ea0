/*
 * Gateway for table rckjetz; UpdateByThdw sets thdwmc wherever thdw matches.
 */
namespace Maticsoft.BLL
{
    public class rckjetz : BllBase<Model.rckjetz>
    {
        public rckjetz() : base("rckjetz") { }

        public bool UpdateByThdw(Model.rckjetz model)
        {
            return UpdateBy(model, "thdw", "thdwmc");
        }
    }
}
