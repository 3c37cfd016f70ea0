/*
 * Carries one record as 34 public auto-properties with no logic or checks. pmbm, jsj, kc, wj,
 * rqbm, bdsm, pinjism, pymc, caizhi, chandi and guige have the same names and types as on
 * PriceBook. Neither type derives from the other, so one cannot stand in for the other.
 */
namespace Maticsoft.Model
{
    /// <summary>Row of table pmwh.</summary>
    public class Product
    {
        public string bdsm { get; set; }
        public string biaozhun { get; set; }
        public string bucshuom { get; set; }
        public string bucshux { get; set; }
        public string caizhi { get; set; }
        public string chandi { get; set; }
        public double changdu { get; set; }
        public string chuchangzt { get; set; }
        public string dalei { get; set; }
        public string danwei { get; set; }
        public string gangpaihao { get; set; }
        public string gongyi { get; set; }
        public string guige { get; set; }
        public double houdu { get; set; }
        public int id { get; set; }
        /// <summary>
        /// isdel is a plain int and any integer is accepted.
        /// </summary>
        public int isdel { get; set; }
        public double jsj { get; set; }
        public int kc { get; set; }
        public double kuaidu { get; set; }
        public double kuncuns { get; set; }
        public double kuncunx { get; set; }
        /// <summary>
        /// meijianshul is an int, while meijianzhongl next to it is a double, so only the latter
        /// can hold fractions.
        /// </summary>
        public int meijianshul { get; set; }
        public double meijianzhongl { get; set; }
        public string pinjism { get; set; }
        public string pmbm { get; set; }
        public string pmmc { get; set; }
        public string pymc { get; set; }
        public string rqbm { get; set; }
        /// <summary>
        /// sfwj is text and is separate from the double wj; the class keeps no relation between the
        /// two.
        /// </summary>
        public string sfwj { get; set; }
        public double shichangjia { get; set; }
        public double wj { get; set; }
        public string xiaoleib { get; set; }
        public double xishu { get; set; }
        public int zhijing { get; set; }
    }
}
