/*
 * Carries one record with no logic. zkcode, zkdate and ywlx match TransferItem by name and type,
 * but neither class refers to the other, so values such as heji, shul and dunw are stored as given
 * rather than derived.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table zkb.</summary>
    public class zkb
    {
        public string bs { get; set; }
        public string bz { get; set; }
        public string caozr { get; set; }
        public string ckfs { get; set; }
        public string ckgs { get; set; }
        public string ckkfmc { get; set; }
        public double dunw { get; set; }
        public double heji { get; set; }
        public int id { get; set; }
        public int isdel { get; set; }
        public string rkgs { get; set; }
        public string rkkfmc { get; set; }
        public string shr { get; set; }
        public int shsign { get; set; }
        public double shul { get; set; }
        public string xsd { get; set; }
        public string ysch { get; set; }
        public string ywjbr { get; set; }
        public string ywlx { get; set; }
        public string zkcode { get; set; }
        /// <summary>
        /// An unset zkdate holds DateTime.MinValue.
        /// </summary>
        public DateTime zkdate { get; set; }
    }
}
