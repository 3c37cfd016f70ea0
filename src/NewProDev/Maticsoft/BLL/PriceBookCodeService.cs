/*
 * Gateway for table jgbbm, inheriting every BllBase operation, key id.
 */
namespace Maticsoft.BLL
{
    public class PriceBookCodeService : BllBase<Model.PriceBookCode>
    {
        public PriceBookCodeService() : base("jgbbm") { }
    }
}
