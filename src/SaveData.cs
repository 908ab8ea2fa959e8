/// <summary>
/// The root of the saved game, holding gameplay data and pet data, serialized as JSON.
/// </summary>
public class SaveData
{
    public GamePlayData GamePlayData = new GamePlayData();
    public PetData PetData = new PetData();
}
