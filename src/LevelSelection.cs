/// <summary>
/// The level chosen in the menu (1-based). MainMenuNew.Game sets it and GameController's level
/// complete unlocks the one after it.
/// </summary>
public class LevelSelection
{
    public static int selectedLvlIdx;
}
