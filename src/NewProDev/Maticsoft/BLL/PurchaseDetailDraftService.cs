/*
 * Gateway for table jhbmxls, inheriting every BllBase operation, key id.
 */
namespace Maticsoft.BLL
{
    public class PurchaseDetailDraftService : BllBase<Model.PurchaseDetailDraft>
    {
        public PurchaseDetailDraftService() : base("jhbmxls") { }
    }
}
