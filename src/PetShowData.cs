/// <summary>
/// The pet a player has out.
/// </summary>
public class PetShowData
{
    public int PetID;
}
