/*
 * Moves a platform between its starting position and the position2 marker when a separate trigger
 * reports a hit, and saves or loads the marker position, the trigger position and the travel time.
 * Startup must run before TriggerHit so both endpoints are set. A marker position restored by
 * SetData only reaches the path if Startup runs after it.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

public class TriggerMovingPlatform : LevelSaveable
{
    public TriggerMovingPlatformTrig trigger;
    public Transform position2;
    private Vector3 pos1;
    private Vector3 pos2;
    public float timeFromTo = 4.0f;

    public override void Startup()
    {
        pos1 = this.transform.position;        
        pos2 = this.position2.position;
        // Detaching the trigger keeps it at its world position instead of riding along with the
        // platform.
        this.trigger.transform.parent = null;
    }

    public void TriggerHit(bool on)
    {
        // On sends the platform to the marker and off sends it back to the start, both at constant
        // speed over timeFromTo seconds.
        if (on)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", pos2,
                "time", timeFromTo, "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", pos1,
                "time", timeFromTo, "easetype", iTween.EaseType.linear));
        }
    }

    // Save and load stuff.
    public override Hashtable GetSaveData()
    {
        Hashtable h = base.GetSaveData();

        h.Add("pos2x", position2.position.x);
        h.Add("pos2y", position2.position.y);
        h.Add("pos2z", position2.position.z);
        h.Add("trigx", trigger.transform.position.x);
        h.Add("trigy", trigger.transform.position.y);
        h.Add("trigz", trigger.transform.position.z);
        h.Add("moveTime", timeFromTo);

        return h;
    }

    // Load this data.
    public override void SetData(Hashtable h)
    {
        base.SetData(h);

        // Values go through ToString and are parsed with the invariant culture, so a stored float
        // or a string such as "1.5" both load.
        Vector3 p2 = new Vector3(
            float.Parse(h["pos2x"].ToString(), CultureInfo.InvariantCulture),
            float.Parse(h["pos2y"].ToString(), CultureInfo.InvariantCulture),
            float.Parse(h["pos2z"].ToString(), CultureInfo.InvariantCulture));
        position2.position = p2;
        Vector3 trigg = new Vector3(
            float.Parse(h["trigx"].ToString(), CultureInfo.InvariantCulture),
            float.Parse(h["trigy"].ToString(), CultureInfo.InvariantCulture),
            float.Parse(h["trigz"].ToString(), CultureInfo.InvariantCulture));
        trigger.transform.position = trigg;
        timeFromTo = float.Parse(h["moveTime"].ToString(), CultureInfo.InvariantCulture);
    }
}
