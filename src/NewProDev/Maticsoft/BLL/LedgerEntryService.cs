namespace Maticsoft.BLL
{
    public class LedgerEntryService : BllBase<Model.LedgerEntry>
    {
        public LedgerEntryService() : base("zkbmxls") { }
    }
}
