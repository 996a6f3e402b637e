/*
 * Keeps the index of the level to play and names its data. Three designs ship (Levels/0 to 2);
 * every level plays one of them in turn, while saves stay by the level's own index.
 */
public class LevelOrder
{
    public static int currentIndex;

    public static string SetCurrentIndex(int index)
    {
        currentIndex = index;
        return "Levels/" + index % 3;
    }
}
