namespace Maticsoft.BLL
{
    public class PinyinBll : BllBase<Model.PinyinModel>
    {
        public PinyinBll() : base("pypkmx") { }

        public bool UpdateByPmbm(Model.PinyinModel model)
        {
            return UpdateBy(model, "pmbm", "pmmc", "guige", "caizhi", "chandi");
        }
    }
}
