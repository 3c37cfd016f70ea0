/*
 * Gateway for table ly_bm0031, inheriting every BllBase operation, key id.
 */
namespace Maticsoft.BLL
{
    public class ly_bm0031 : BllBase<Model.ly_bm0031>
    {
        public ly_bm0031() : base("ly_bm0031") { }
    }
}
