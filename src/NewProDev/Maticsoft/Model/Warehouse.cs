/*
 * Carries one record of strings plus the ints id and isdel, with no logic.
 */
namespace Maticsoft.Model
{
    /// <summary>Row of table kfwh.</summary>
    public class Warehouse
    {
        /// <summary>
        /// bgry1 to bgry6 are six separate strings, not a list, so the class holds at most six such
        /// values; a seventh would need a new property.
        /// </summary>
        public string bgry1 { get; set; }
        public string bgry2 { get; set; }
        public string bgry3 { get; set; }
        public string bgry4 { get; set; }
        public string bgry5 { get; set; }
        public string bgry6 { get; set; }
        public int id { get; set; }
        public int isdel { get; set; }
        public string kfdm { get; set; }
        public string kfdz { get; set; }
        public string kfmc { get; set; }
        public string sm { get; set; }
        public string ssdk { get; set; }
        public string xszt { get; set; }
        public string zt { get; set; }
    }
}
