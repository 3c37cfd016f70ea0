namespace Maticsoft.Model
{
    /// <summary>Row of table ddfhbmxzcls.</summary>
    public class DeliveryPieceDraft : DeliveryPiece
    {
    }
}
