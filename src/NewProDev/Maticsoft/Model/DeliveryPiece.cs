/*
 * Holds one ddfhbmxzc row; DeliveryPieceDraft inherits these properties, and since the property
 * scan includes inherited ones, any property added here also becomes a column that ddfhbmxzcls
 * must have.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table ddfhbmxzc.</summary>
    public class DeliveryPiece
    {
        public string caizhi { get; set; }
        public string caozr { get; set; }
        public string chandi { get; set; }
        public string ddcode { get; set; }
        public string fhcode { get; set; }
        public string guige { get; set; }
        public int id { get; set; }
        public int isdel { get; set; }
        public double jszhongl { get; set; }
        public string lsh { get; set; }
        public string luhao { get; set; }
        public string pmbm { get; set; }
        public string pmmc { get; set; }
        public double shul { get; set; }
        public string shunxh { get; set; }
        public double yzhongl { get; set; }
        public DateTime zcdate { get; set; }
        public double zhongl { get; set; }
    }
}
