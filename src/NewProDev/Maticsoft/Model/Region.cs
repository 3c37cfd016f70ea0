/*
 * Holds an int id and two strings, with no logic or checks.
 */
namespace Maticsoft.Model
{
    /// <summary>Row of table qywh.</summary>
    public class Region
    {
        public int id { get; set; }
        public string qymc { get; set; }
        public string ssdq { get; set; }
    }
}
