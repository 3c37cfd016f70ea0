/*
 * Gateway for table INJ_NewsInfo, keyed on NewsID instead of id.
 */
namespace Maticsoft.BLL
{
    public class INJ_NewsInfo : BllBase<Model.INJ_NewsInfo>
    {
        public INJ_NewsInfo() : base("INJ_NewsInfo", "NewsID") { }
    }
}
