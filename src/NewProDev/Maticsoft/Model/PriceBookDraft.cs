namespace Maticsoft.Model
{
    /// <summary>Row of table jgbls.</summary>
    public class PriceBookDraft : PriceBook
    {
        public int pid { get; set; }
    }
}
