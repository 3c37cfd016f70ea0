/*
 * Gateway for table zkbmxls, inheriting every BllBase operation, key id.
 */
namespace Maticsoft.BLL
{
    public class TransferItemDraftService : BllBase<Model.TransferItemDraft>
    {
        public TransferItemDraftService() : base("zkbmxls") { }
    }
}
