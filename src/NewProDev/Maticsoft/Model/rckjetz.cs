/*
 * Carries one record with no logic. bs, gsmc, shr, shsign, thdw, thdwmc and xsd match Payment by
 * name and type, and neither class refers to the other.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table rckjetz.</summary>
    public class rckjetz
    {
        public string bs { get; set; }
        public string dcode { get; set; }
        public string fx { get; set; }
        public string gsmc { get; set; }
        public string htcode { get; set; }
        public int id { get; set; }
        public int isdel { get; set; }
        public double jine { get; set; }
        public string lb { get; set; }
        /// <summary>
        /// An unset rq holds DateTime.MinValue.
        /// </summary>
        public DateTime rq { get; set; }
        public string shr { get; set; }
        public int shsign { get; set; }
        public string thdw { get; set; }
        public string thdwmc { get; set; }
        public string xsd { get; set; }
    }
}
