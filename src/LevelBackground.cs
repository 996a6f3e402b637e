/*
 * The level's background. PlayFlashEffect turns it white and tweens it back to its own colour.
 */
using UnityEngine;

public class LevelBackground : MonoBehaviour
{
    public static LevelBackground instance;
    private Color color;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
        color = renderer.material.color;
    }

    public void PlayFlashEffect()
    {
        renderer.material.color = Color.white;
        iTween.ColorTo(gameObject, color, 0.5f);
    }
}
