namespace Maticsoft.Model
{
    /// <summary>Row of table htfj.</summary>
    public class ContractAttachment
    {
        public string dj { get; set; }
        public int id { get; set; }
    }
}
