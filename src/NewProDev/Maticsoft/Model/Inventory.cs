/*
 * Holds one kcb row for InventoryBll; every public read-write property must match a kcb column for
 * Add and Update to succeed.
 */
namespace Maticsoft.Model
{
    /// <summary>Row of table kcb.</summary>
    public class Inventory
    {
        public string caizhi { get; set; }
        public string chandi { get; set; }
        public string danw { get; set; }
        public string ganghao { get; set; }
        public string guige { get; set; }
        public int id { get; set; }
        public string kfmc { get; set; }
        public string luhao { get; set; }
        public int meijshul { get; set; }
        public string pinji { get; set; }
        /// <summary>
        /// UpdateByPmbm matches on this and rewrites pmmc, guige, caizhi, chandi and pinji.
        /// </summary>
        public string pmbm { get; set; }
        public string pmmc { get; set; }
        public double shul { get; set; }
        public double sjzl { get; set; }
        public string ssgs { get; set; }
        public double yzhongl { get; set; }
    }
}
