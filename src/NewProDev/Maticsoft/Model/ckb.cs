/*
 * Carries one record as 37 public auto-properties with no logic. htcode, jgbcode, cktype, fkfs,
 * thd, thdw, thdwmc, tihfs, sjdw and xsd also appear on OrderItem with the same types. Neither
 * class refers to the other, so nothing keeps the two in step.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table ckb.</summary>
    public class ckb
    {
        public string bs { get; set; }
        public string bz { get; set; }
        public string caozr { get; set; }
        public string ckcode { get; set; }
        public string cktype { get; set; }
        public string fhry { get; set; }
        public string fkfs { get; set; }
        public string htcode { get; set; }
        public int id { get; set; }
        public int isdel { get; set; }
        public string jbr { get; set; }
        public string jgbcode { get; set; }
        public string jhhsm { get; set; }
        public string jiagsm { get; set; }
        /// <summary>
        /// jine, shul and sjdw are doubles stored as given; none is derived from another here.
        /// </summary>
        public double jine { get; set; }
        /// <summary>
        /// kpdate is a non-nullable DateTime, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime kpdate { get; set; }
        public string kpzl { get; set; }
        public string pcode { get; set; }
        public string qqbm { get; set; }
        public string shadd { get; set; }
        public string shouhr { get; set; }
        public string shr { get; set; }
        /// <summary>
        /// shsign and isdel are ints with no range check.
        /// </summary>
        public int shsign { get; set; }
        public double shul { get; set; }
        public double sjdw { get; set; }
        public string ssgs { get; set; }
        public DateTime thcode { get; set; }
        public string thd { get; set; }
        public string thdw { get; set; }
        public string thdwmc { get; set; }
        public string tihfs { get; set; }
        public string xmname { get; set; }
        public string xsd { get; set; }
        public string ycode { get; set; }
        public string yunscode { get; set; }
        public string yunsjskh { get; set; }
        public string zbsdy { get; set; }
    }
}
