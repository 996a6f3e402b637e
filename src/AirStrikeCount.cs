/*
 * On every enable, shows StoreController's air strike count in the attached SpriteText.
 */
using UnityEngine;

public class AirStrikeCount : MonoBehaviour
{
    void OnEnable()
    {
        SpriteText spriteText = gameObject.GetComponent<SpriteText>();
        spriteText.text = "" + StoreController.AirStrikeCount();
    }
}
