namespace Maticsoft.Model
{
    /// <summary>Row of table INJ_NewsInfo.</summary>
    public class INJ_NewsInfo
    {
        public string htbh { get; set; }
        public int NewsID { get; set; }
    }
}
