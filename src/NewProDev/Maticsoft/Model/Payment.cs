/*
 * Carries one record as public auto-properties with no checks. bs, gsmc, shr, shsign, thdw, thdwmc
 * and xsd have the same names and types as on rckjetz, but neither class refers to the other.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table jhfkb.</summary>
    public class Payment
    {
        public string bs { get; set; }
        public string fkfs { get; set; }
        public string fkr { get; set; }
        public string fkzy { get; set; }
        public string gsmc { get; set; }
        public int id { get; set; }
        public int isdel { get; set; }
        public double jine { get; set; }
        public string pcode { get; set; }
        /// <summary>
        /// An unset rq holds DateTime.MinValue, not null.
        /// </summary>
        public DateTime rq { get; set; }
        public string shr { get; set; }
        public int shsign { get; set; }
        public string sklx { get; set; }
        public string skr { get; set; }
        public string thdw { get; set; }
        public string thdwmc { get; set; }
        public double txje { get; set; }
        public string xsd { get; set; }
    }
}
