namespace Maticsoft.Model
{
    /// <summary>Row of table jgbbm.</summary>
    public class BranchOffice
    {
        public int id { get; set; }
        public string rqbm { get; set; }
        public string rqbmc { get; set; }
    }
}
