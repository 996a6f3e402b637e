using UnityEngine;

/// <summary>
/// Removes its own game object in Awake when android is false or destroyIfAds is true.
/// </summary>
public class DeviceSpecific : MonoBehaviour {
    public bool destroyIfAds;
    public bool destroyIfNoAds;
    public bool destroyWithNoIAP;
    public bool destroyWithAllStars;
    public bool iPhone = true;
    public bool iPad = true;
    public bool android = true;
    public bool mac = true;
    private void Awake() {
        bool destroy = false;
        if (!android) {
            destroy = true;
        }
        if (destroyIfAds) {
            destroy = true;
        }
        if (destroy) {
            // Unity defers the actual destruction until the end of the current frame.
            Destroy(gameObject);
        }
    }
}
