/*
 * Holds one khgl row; BllBase maps each public read-write property to the column of the same name
 * and skips columns absent from the result and NULL values.
 */
namespace Maticsoft.Model
{
    /// <summary>Row of table khgl.</summary>
    public class Customer
    {
        public string dwbs { get; set; }
        public string dz { get; set; }
        public string glryfp { get; set; }
        public string hh { get; set; }
        /// <summary>
        /// Key for CustomerService: GetModel, Update and Delete match on it, and Add never writes
        /// it.
        /// </summary>
        public int id { get; set; }
        public int isdel { get; set; }
        public string jgbqy { get; set; }
        public string jxbs { get; set; }
        public string khh { get; set; }
        public string khjc { get; set; }
        public string khlx { get; set; }
        public string khpy { get; set; }
        public string khqc { get; set; }
        public string khxz { get; set; }
        public string lb { get; set; }
        public string lxdh { get; set; }
        public string lxr { get; set; }
        public string sjdw { get; set; }
        public string sm { get; set; }
        public string ssqy { get; set; }
        public string ssywy { get; set; }
        /// <summary>
        /// Any numeric column type converts into this double through Convert.ChangeType.
        /// </summary>
        public double sxje { get; set; }
        public string sxlx { get; set; }
        public string sxtype { get; set; }
        public double tcbl { get; set; }
        public int ts { get; set; }
        public string upimg { get; set; }
        public string wlbs { get; set; }
        public string xxbs { get; set; }
        public string yb { get; set; }
        public string yfbs { get; set; }
        public string ysbs { get; set; }
        public string zt { get; set; }
    }
}
