/*
 * Carries one record as 49 public auto-properties with no logic. PurchaseDetailDraft derives from
 * it without adding members, so a draft can be used anywhere a PurchaseDetail is expected. Many
 * properties share names and types with Purchase, but nothing here keeps the two in step.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table jhbmx.</summary>
    public class PurchaseDetail
    {
        public double bangcha { get; set; }
        public double baobenjia { get; set; }
        public string bs { get; set; }
        public string bz { get; set; }
        public string bz1 { get; set; }
        public string caizhi { get; set; }
        public string chandi { get; set; }
        /// <summary>
        /// danjia, heji, yunfei and yunfeidanjia are doubles, and none of them is computed from
        /// another; each holds whatever the caller sets. As doubles they carry binary rounding: 0.1
        /// + 0.2 gives 0.30000000000000004, so comparing summed values needs a tolerance rather
        /// than ==.
        /// </summary>
        public double danjia { get; set; }
        public string danw { get; set; }
        public string ganghao { get; set; }
        public string guige { get; set; }
        public double heji { get; set; }
        public string hetonghao { get; set; }
        public string heyuehao { get; set; }
        public string hycode { get; set; }
        public int id { get; set; }
        public int isdel { get; set; }
        public string jbr { get; set; }
        public string jcbz { get; set; }
        public string jhcode { get; set; }
        public string jhdw { get; set; }
        public string jhdwmc { get; set; }
        public string jhhsm { get; set; }
        public string jhtype { get; set; }
        public double jinhuojia { get; set; }
        public string jysm { get; set; }
        public string kfmc { get; set; }
        public string luhao { get; set; }
        public DateTime mdrq { get; set; }
        /// <summary>
        /// meijshul is a double, unlike the int zhijing further down.
        /// </summary>
        public double meijshul { get; set; }
        public string pinji { get; set; }
        public string pmbm { get; set; }
        public string pmmc { get; set; }
        public string pymc { get; set; }
        /// <summary>
        /// rkdate and mdrq are not nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime rkdate { get; set; }
        public double shishou { get; set; }
        public string ssgs { get; set; }
        public string sunxh { get; set; }
        public string xsd { get; set; }
        public string ydcode { get; set; }
        public double yuanfa { get; set; }
        public double yunfei { get; set; }
        public double yunfeidanjia { get; set; }
        public string yunshuhao { get; set; }
        public double yzhongl { get; set; }
        public string zffs { get; set; }
        /// <summary>
        /// zhijing is an int, so only whole values fit.
        /// </summary>
        public int zhijing { get; set; }
        public double zhongl { get; set; }
        public string zt { get; set; }
    }
}
