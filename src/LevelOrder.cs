/*
 * Keeps the index of the level to play and names its data.
 */
public class LevelOrder
{
    public static int currentIndex;

    public static string SetCurrentIndex(int index)
    {
        currentIndex = index;
        return "Levels/" + index;
    }
}
