/*
 * Gateway for table jgb, inheriting every BllBase operation, key id.
 */
namespace Maticsoft.BLL
{
    public class PriceBookService : BllBase<Model.PriceBook>
    {
        public PriceBookService() : base("jgb") { }
    }
}
