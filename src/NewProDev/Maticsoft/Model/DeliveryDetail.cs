/*
 * Holds one ddfhbmx row for the DeliveryDetail gateway; a NULL column leaves 0, null or
 * DateTime.MinValue in the property, and on writes null strings become empty strings.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table ddfhbmx.</summary>
    public class DeliveryDetail
    {
        public string caizhi { get; set; }
        public string ddcode { get; set; }
        public DateTime fcdate { get; set; }
        public string fhcode { get; set; }
        public DateTime fhdate { get; set; }
        public string guige { get; set; }
        public string htcode { get; set; }
        public int id { get; set; }
        public int isdel { get; set; }
        public string jgbcode { get; set; }
        public double jszhongl { get; set; }
        /// <summary>
        /// UpdateByPmbm matches on this and writes pmmc, guige and caizhi from the same model.
        /// </summary>
        public string pmbm { get; set; }
        public string pmmc { get; set; }
        public double shul { get; set; }
        public double yzshul { get; set; }
        public double yzsyshul { get; set; }
        public double yzsyzhongl { get; set; }
        public double yzzhongl { get; set; }
        public string zhjl { get; set; }
        public double zhongl { get; set; }
    }
}
