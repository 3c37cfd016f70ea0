/*
 * Gateway for table ckb; UpdateByThdw sets thdwmc wherever thdw matches.
 */
namespace Maticsoft.BLL
{
    public class ckb : BllBase<Model.ckb>
    {
        public ckb() : base("ckb") { }

        public bool UpdateByThdw(Model.ckb model)
        {
            return UpdateBy(model, "thdw", "thdwmc");
        }
    }
}
