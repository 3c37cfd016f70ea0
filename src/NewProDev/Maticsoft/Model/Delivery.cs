/*
 * Holds one ddfhb row for DeliveryManager. Date properties read DateTime.MinValue when the column
 * is NULL, and that value is written back as NULL, so a date left unset on insert is stored as
 * NULL rather than a zero date.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table ddfhb.</summary>
    public class Delivery
    {
        public string caozr { get; set; }
        public string checode { get; set; }
        public string chengyr { get; set; }
        public string ddcode { get; set; }
        public DateTime fcdate { get; set; }
        public string fhcode { get; set; }
        public DateTime fhdate { get; set; }
        public string htcode { get; set; }
        /// <summary>
        /// Key column, left out of Add's insert list and used as the match in Update.
        /// </summary>
        public int id { get; set; }
        public int isdel { get; set; }
        public int issign { get; set; }
        public string jgbcode { get; set; }
        public string jspt { get; set; }
        public string pmmc { get; set; }
        public string sfz { get; set; }
        public string siji { get; set; }
        public double sydw { get; set; }
        public double syshul { get; set; }
        public string tel { get; set; }
        public double yfdj { get; set; }
        public double yfdw { get; set; }
        public double yfjsdw { get; set; }
        public double yfshul { get; set; }
        public double yunf { get; set; }
        public double yzdw { get; set; }
        public double yzshul { get; set; }
        public double yzsyshul { get; set; }
        public double yzsyzhongl { get; set; }
    }
}
