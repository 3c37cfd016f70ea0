/*
 * Holds two ints, id and yjr, and one string, with no logic.
 */
namespace Maticsoft.Model
{
    /// <summary>Row of table jzrwh.</summary>
    public class jzrwh
    {
        public int id { get; set; }
        public string jzsm { get; set; }
        public int yjr { get; set; }
    }
}
