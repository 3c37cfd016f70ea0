/*
 * Carries one record with no logic. pycode has the same name and type as on StockTakeLine, but
 * neither class refers to the other.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table pypkb.</summary>
    public class StockTake
    {
        public int id { get; set; }
        public int isdel { get; set; }
        public string kfmc { get; set; }
        public string pycode { get; set; }
        public string pypktype { get; set; }
        /// <summary>
        /// An unset rq is DateTime.MinValue.
        /// </summary>
        public DateTime rq { get; set; }
        public string shr { get; set; }
        public int shsign { get; set; }
        public double shul { get; set; }
        public double zhongl { get; set; }
    }
}
