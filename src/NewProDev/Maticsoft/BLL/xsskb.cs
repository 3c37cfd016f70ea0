/*
 * Gateway for table xsskb; UpdateByKhdw sets khdwmc on all rows sharing khdw.
 */
namespace Maticsoft.BLL
{
    public class xsskb : BllBase<Model.xsskb>
    {
        public xsskb() : base("xsskb") { }

        public bool UpdateByKhdw(Model.xsskb model)
        {
            return UpdateBy(model, "khdw", "khdwmc");
        }
    }
}
