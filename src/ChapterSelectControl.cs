/*
 * Manages the chapter tabs. Only one of the three chapter objects is active, and its tab is marked
 * selected. Every enable resets the view to chapter 1. The tab handlers play MainMenu's button
 * sound before switching, so MainMenu.instance must exist when they are pressed.
 */
using UnityEngine;

public class ChapterSelectControl : MonoBehaviour
{
    public static ChapterSelectControl instance;

    public GameObject chapter1;
    public GameObject chapter2;
    public GameObject chapter3;
    public ChapterSelectButton chapter1Tab;
    public ChapterSelectButton chapter2Tab;
    public ChapterSelectButton chapter3Tab;

    void Awake()
    {
        // Only the first instance is stored; later ones still work but cannot be reached through
        // the static field.
        if (!instance)
        {
            instance = this;
        }
    }

    void OnEnable()
    {
        SetActiveChapter(1);
    }

    public void SetChapter1()
    {
        SoundManager.PlaySoundFX(MainMenu.instance.buttonPressSound);
        SetActiveChapter(1);
    }

    public void SetChapter2()
    {
        SoundManager.PlaySoundFX(MainMenu.instance.buttonPressSound);
        SetActiveChapter(2);
    }

    public void SetChapter3()
    {
        SoundManager.PlaySoundFX(MainMenu.instance.buttonPressSound);
        SetActiveChapter(3);
    }

    public void SetActiveChapter(int chapter)
    {
        // Each call sets all three objects and tabs. A value outside 1 to 3 therefore hides every
        // chapter and deselects every tab.
        chapter1.SetActiveRecursively(chapter == 1);
        chapter1Tab.SetSelected(chapter == 1);
        chapter2.SetActiveRecursively(chapter == 2);
        chapter2Tab.SetSelected(chapter == 2);
        chapter3.SetActiveRecursively(chapter == 3);
        chapter3Tab.SetSelected(chapter == 3);
    }
}
