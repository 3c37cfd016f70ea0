/*
 * Carries one record with no logic. PriceBookDraft extends it with a single int, pid, so a draft
 * can be passed wherever a PriceBook is expected.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table jgb.</summary>
    public class PriceBook
    {
        public string bdsm { get; set; }
        public string bz { get; set; }
        public string caizhi { get; set; }
        public string chandi { get; set; }
        public string guige { get; set; }
        public int id { get; set; }
        public double jsj { get; set; }
        /// <summary>
        /// kc is an int, unlike the double jsj and wj.
        /// </summary>
        public int kc { get; set; }
        public string mc { get; set; }
        public string pinjism { get; set; }
        public string pmbm { get; set; }
        public string pymc { get; set; }
        public DateTime rq { get; set; }
        public string rqbm { get; set; }
        public double wj { get; set; }
    }
}
