/*
 * Carries one record with no logic. plan_count is a decimal, so a value such as 0.1 is held
 * exactly, unlike in a double.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table ly_material_plan_detail.</summary>
    public class ly_material_plan_detail
    {
        public string employee { get; set; }
        public decimal plan_count { get; set; }
        public int plan_id { get; set; }
        public DateTime sys_date { get; set; }
        public string wzbh { get; set; }
    }
}
