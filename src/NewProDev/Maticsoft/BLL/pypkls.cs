/*
 * Gateway for table pypkls, inheriting every BllBase operation, key id.
 */
namespace Maticsoft.BLL
{
    public class pypkls : BllBase<Model.pypkls>
    {
        public pypkls() : base("pypkls") { }
    }
}
