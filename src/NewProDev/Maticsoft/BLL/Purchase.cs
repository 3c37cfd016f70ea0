/*
 * Gateway for table jhb; UpdateByThdw matches on jhdw and writes jhdwmc.
 */
namespace Maticsoft.BLL
{
    public class Purchase : BllBase<Model.Purchase>
    {
        public Purchase() : base("jhb") { }

        public bool UpdateByThdw(Model.Purchase model)
        {
            return UpdateBy(model, "jhdw", "jhdwmc");
        }
    }
}
