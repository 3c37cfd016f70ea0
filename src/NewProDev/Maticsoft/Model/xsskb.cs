/*
 * Carries one record as public auto-properties with no logic or checks.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table xsskb.</summary>
    public class xsskb
    {
        public string bs { get; set; }
        public string fkfs { get; set; }
        public string fkr { get; set; }
        public string gsmc { get; set; }
        public string hkry { get; set; }
        public string htcode { get; set; }
        public int id { get; set; }
        public int isdel { get; set; }
        /// <summary>
        /// jsrq and rq are non-nullable DateTimes, so either one left unset holds
        /// DateTime.MinValue, not null.
        /// </summary>
        public DateTime jsrq { get; set; }
        public string khdw { get; set; }
        public string khdwmc { get; set; }
        public string lb { get; set; }
        public string pcode { get; set; }
        public DateTime rq { get; set; }
        /// <summary>
        /// shishoujine and youhuijine are separate doubles; neither is computed from the other or
        /// from any property here.
        /// </summary>
        public double shishoujine { get; set; }
        public string shr { get; set; }
        public int shsign { get; set; }
        public string sklx { get; set; }
        public string skr { get; set; }
        public string sksm { get; set; }
        public string xsd { get; set; }
        public double youhuijine { get; set; }
        public string zy { get; set; }
    }
}
