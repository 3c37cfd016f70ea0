/*
 * Gateway for table htfj; every operation comes from BllBase, key id.
 */
namespace Maticsoft.BLL
{
    public class ContractAttachment : BllBase<Model.ContractAttachment>
    {
        public ContractAttachment() : base("htfj") { }
    }
}
