/*
 * Holds an int id and three strings as public auto-properties, and nothing validates them.
 */
namespace Maticsoft.Model
{
    /// <summary>Row of table xsbwh.</summary>
    public class SalesDept
    {
        public string dyxsgs { get; set; }
        public int id { get; set; }
        public string upimg { get; set; }
        public string xsbm { get; set; }
    }
}
