namespace Maticsoft.Model
{
    /// <summary>Row of table ly_bm0031.</summary>
    public class ly_bm0031
    {
    }
}
