/*
 * Carries one record with no logic. pypkls derives from it and adds nothing, so either type can be
 * passed where a StockTakeLine is expected. shul, yzhongl and zhongl are doubles, each set on its
 * own.
 */
namespace Maticsoft.Model
{
    /// <summary>Row of table pypkmx.</summary>
    public class StockTakeLine
    {
        public string caizhi { get; set; }
        public string chandi { get; set; }
        public string guige { get; set; }
        public int id { get; set; }
        public int isdel { get; set; }
        public string pmbm { get; set; }
        public string pmmc { get; set; }
        public string pycode { get; set; }
        public double shul { get; set; }
        public double yzhongl { get; set; }
        public double zhongl { get; set; }
    }
}
