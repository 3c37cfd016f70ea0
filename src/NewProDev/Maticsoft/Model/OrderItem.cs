/*
 * Carries one order-detail record as public auto-properties with no logic, so nothing checks the
 * values or links them to each other. OrderItemDraft derives from this class and adds nothing, so
 * any code taking an OrderItem also accepts a draft. Until they are set, text properties are null,
 * numeric ones are 0 and ckdate is DateTime.MinValue.
 */
using System;

namespace Maticsoft.Model
{
    /// <summary>Row of table ddbmx.</summary>
    public class OrderItem
    {
        public string caizhi { get; set; }
        public string chandi { get; set; }
        /// <summary>
        /// This date is not nullable, so an unset value is DateTime.MinValue rather than null, and
        /// callers have to test for that value.
        /// </summary>
        public DateTime ckdate { get; set; }
        public string cktype { get; set; }
        public string danw { get; set; }
        public string ddcode { get; set; }
        public double dfjj { get; set; }
        public double dxsdj { get; set; }
        public string fkfs { get; set; }
        public string guige { get; set; }
        public double hjje { get; set; }
        public string htcode { get; set; }
        public int id { get; set; }
        /// <summary>
        /// This is a plain int with no range check, so any integer can be stored in it.
        /// </summary>
        public int isdel { get; set; }
        public string jgbcode { get; set; }
        public string jslx { get; set; }
        public string kpcd { get; set; }
        public string pinji { get; set; }
        public string pmbm { get; set; }
        public string pmmc { get; set; }
        public double qtjg { get; set; }
        public double shul { get; set; }
        public double sjdw { get; set; }
        public double syshul { get; set; }
        public double syzhongl { get; set; }
        public string thd { get; set; }
        public string thdw { get; set; }
        public string thdwmc { get; set; }
        public string tihfs { get; set; }
        public double tzjj { get; set; }
        public string xsd { get; set; }
        public double xsdw { get; set; }
        public double yfjj { get; set; }
        public double yfpdw { get; set; }
        public double yfpshul { get; set; }
        public double yhtj { get; set; }
        public double yzhongl { get; set; }
        public double yzshul { get; set; }
        public double yzsyshul { get; set; }
        public double yzsyzhongl { get; set; }
        public double yzzhongl { get; set; }
    }
}
