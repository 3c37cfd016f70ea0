/*
 * Carries one record with no logic. PurchaseDetail repeats most of these properties with the same
 * names and types, among them jhcode, jhdw, kfmc, mdrq, rkdate, shishou and zhongl, but neither
 * class refers to or derives from the other. Values such as heji and shul are stored as given, not
 * derived.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table jhb.</summary>
    public class Purchase
    {
        public string bs { get; set; }
        public string bz { get; set; }
        public string caozr { get; set; }
        public double heji { get; set; }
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
        public string kfmc { get; set; }
        /// <summary>
        /// mdrq and rkdate are not nullable, so either one left unset holds DateTime.MinValue.
        /// </summary>
        public DateTime mdrq { get; set; }
        public DateTime rkdate { get; set; }
        public double shishou { get; set; }
        public string shr { get; set; }
        /// <summary>
        /// shsign is an int with no range check.
        /// </summary>
        public int shsign { get; set; }
        public double shul { get; set; }
        public string ssgs { get; set; }
        public string xsd { get; set; }
        public string ydcode { get; set; }
        public string zffs { get; set; }
        public double zhongl { get; set; }
        public string zt { get; set; }
    }
}
