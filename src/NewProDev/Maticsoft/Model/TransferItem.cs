/*
 * Carries one record with no logic, and TransferItemDraft derives from it without adding members.
 * zkcode, zkdate and ywlx have the same names and types as on zkb, though neither class refers to
 * the other.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table zkbmx.</summary>
    public class TransferItem
    {
        public string beiz { get; set; }
        public string caizhi { get; set; }
        public string chandi { get; set; }
        public double chukdunw { get; set; }
        public double danj { get; set; }
        public string ganghao { get; set; }
        public string guige { get; set; }
        public double heji { get; set; }
        public int id { get; set; }
        public int isdel { get; set; }
        public string kpguige { get; set; }
        public string pmbm { get; set; }
        public string pmmc { get; set; }
        public double shul { get; set; }
        public string suoyr { get; set; }
        public string ywlx { get; set; }
        public double yzhongl { get; set; }
        public string zkcode { get; set; }
        public DateTime zkdate { get; set; }
        /// <summary>
        /// The zr-prefixed properties repeat the names caizhi, guige, pmbm and pmmc as separate
        /// strings, and the class does not tie either set to the other.
        /// </summary>
        public string zrcaizhi { get; set; }
        public string zrguige { get; set; }
        public string zrpmbm { get; set; }
        public string zrpmmc { get; set; }
    }
}
