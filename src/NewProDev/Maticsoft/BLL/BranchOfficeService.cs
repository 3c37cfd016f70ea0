namespace Maticsoft.BLL
{
    public class BranchOfficeService : BllBase<Model.BranchOffice>
    {
        public BranchOfficeService() : base("jgbbm") { }
    }
}
