/*
 * Gateway for table jzrwh; all behaviour comes from BllBase, key id.
 */
namespace Maticsoft.BLL
{
    public class jzrwh : BllBase<Model.jzrwh>
    {
        public jzrwh() : base("jzrwh") { }
    }
}
