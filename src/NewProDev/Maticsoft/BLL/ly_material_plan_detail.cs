/*
 * Gateway for table ly_material_plan_detail; all behaviour comes from BllBase, key id.
 */
namespace Maticsoft.BLL
{
    public class ly_material_plan_detail : BllBase<Model.ly_material_plan_detail>
    {
        public ly_material_plan_detail() : base("ly_material_plan_detail") { }
    }
}
