namespace Maticsoft.BLL
{
    public class DetailItemService : BllBase<Model.DetailItem>
    {
        public DetailItemService() : base("zkbmx") { }

        public bool UpdateByPmbm(Model.DetailItem model)
        {
            return UpdateBy(model, "pmbm", "pmmc", "guige", "caizhi", "chandi");
        }

        public bool UpdateByZrPmbm(Model.DetailItem model)
        {
            return UpdateBy(model, "zrpmbm", "zrpmmc", "zrguige", "zrcaizhi");
        }
    }
}
