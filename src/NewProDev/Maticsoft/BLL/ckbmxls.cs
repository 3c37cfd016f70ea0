/*
 * Gateway for table ckbmxls, inheriting every BllBase operation, key id.
 */
namespace Maticsoft.BLL
{
    public class ckbmxls : BllBase<Model.ckbmxls>
    {
        public ckbmxls() : base("ckbmxls") { }
    }
}
