/*
 * Holds one ckbmx row for BllBase, which fills each property from the column of the same name
 * through Convert.ChangeType and inserts every property except id. A NULL column leaves the
 * default in place, so a NULL date reads as DateTime.MinValue, which ToDb stores back as NULL; a
 * null string is stored as an empty string.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table ckbmx.</summary>
    public class CheckoutModel
    {
        public string bs { get; set; }
        public string caizhi { get; set; }
        public string caozr { get; set; }
        public string chandi { get; set; }
        public string checode { get; set; }
        public string ckcode { get; set; }
        public DateTime ckdate { get; set; }
        public string cktype { get; set; }
        public string cyr { get; set; }
        public string danw { get; set; }
        public string ddcode { get; set; }
        public DateTime dddate { get; set; }
        /// <summary>
        /// The column value must convert to int, or ChangeType throws while the row is loading.
        /// </summary>
        public int ddid { get; set; }
        public double dfjj { get; set; }
        public double dxsdj { get; set; }
        public DateTime fcdate { get; set; }
        public string fhcode { get; set; }
        public DateTime fhdate { get; set; }
        public string fhry { get; set; }
        public string fkfs { get; set; }
        public string guige { get; set; }
        public double hjje { get; set; }
        public string htcode { get; set; }
        /// <summary>
        /// Key column: Add leaves it out and returns last_insert_id, while Update matches on it and
        /// writes every other property.
        /// </summary>
        public int id { get; set; }
        public int isdel { get; set; }
        public string jbr { get; set; }
        public string jgbcode { get; set; }
        public string jhhsm { get; set; }
        public string jiagsm { get; set; }
        public string jslx { get; set; }
        public double jszhongl { get; set; }
        public string kpcd { get; set; }
        public string luhao { get; set; }
        public string pinji { get; set; }
        /// <summary>
        /// CheckoutBll.UpdateByPmbm matches on this value and rewrites pmmc, guige, caizhi, chandi
        /// and pinji.
        /// </summary>
        public string pmbm { get; set; }
        public string pmmc { get; set; }
        public string qqbm { get; set; }
        public double qtjg { get; set; }
        public string shadd { get; set; }
        public string shouhr { get; set; }
        public double shul { get; set; }
        public string shunxh { get; set; }
        public string siji { get; set; }
        public double sjdw { get; set; }
        public string ssgs { get; set; }
        public string tel { get; set; }
        public string thd { get; set; }
        /// <summary>
        /// UpdateByThdw matches on this value and writes only thdwmc.
        /// </summary>
        public string thdw { get; set; }
        public string thdwmc { get; set; }
        public DateTime thhdate { get; set; }
        public int thzt { get; set; }
        public string tihfs { get; set; }
        public double tzjj { get; set; }
        public string xmname { get; set; }
        public string xsd { get; set; }
        public double xsdw { get; set; }
        public string ycode { get; set; }
        public double yfdj { get; set; }
        public double yfje { get; set; }
        public double yfjj { get; set; }
        public double yhtj { get; set; }
        public double yzhongl { get; set; }
        public DateTime zcdate { get; set; }
    }
}
