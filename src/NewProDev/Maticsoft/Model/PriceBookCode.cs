/*
 * Holds an int id and two strings; rqbm is also a string property of PriceBook and Product.
 */
namespace Maticsoft.Model
{
    /// <summary>Row of table jgbbm.</summary>
    public class PriceBookCode
    {
        public int id { get; set; }
        public string rqbm { get; set; }
        public string rqbmc { get; set; }
    }
}
