namespace Maticsoft.Model
{
    /// <summary>User of the program (table tUsers).</summary>
    public class Users
    {
        public int userId { get; set; }
        public string userName { get; set; }
        public string userPwd { get; set; }
        public int userFlag { get; set; }
    }
}
