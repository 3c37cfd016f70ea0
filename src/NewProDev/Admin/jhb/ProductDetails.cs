/*
 * Plain data holder for one product: id, names, code, text descriptors, an int meijianshul and a
 * decimal meijianzhongl; it has no behaviour.
 */
namespace Maticsoft.NewProDev.Admin.jhb
{
    public class ProductDetails
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string chandi { get; set; }
        public string guige { get; set; }
        public string caizhi { get; set; }
        public string pinjism { get; set; }
        public string Unit { get; set; }
        public int meijianshul { get; set; }
        public decimal meijianzhongl { get; set; }
        public string zhijing { get; set; }
        public string PinyinName { get; set; }
    }
}
