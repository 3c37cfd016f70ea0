/*
 * Gateway for table tUsers, whose key column is userId, not id.
 */
namespace Maticsoft.BLL
{
    public class Users : BllBase<Model.Users>
    {
        public Users() : base("tUsers", "userId") { }
    }
}
