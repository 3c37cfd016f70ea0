/*
 * Gateway for table zkb; all behaviour comes from BllBase, key id.
 */
namespace Maticsoft.BLL
{
    public class zkb : BllBase<Model.zkb>
    {
        public zkb() : base("zkb") { }
    }
}
