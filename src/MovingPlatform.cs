/*
 * Makes a platform move back and forth, and saves its target position and move time.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class MovingPlatform : LevelSaveable
{
	public Transform position2;
	private Vector3 pos2;
	
	public float timeFromTo = 4f;

	// Use this for initialization
	public override void Startup ()
	{
		// Startup reads position2 here, so SetData must run first for restored values to take
		// effect.
		pos2 = position2.position;
		
		// Linear ping-pong tween from the current position to position2, taking timeFromTo seconds
		// each way.
		iTween.MoveTo(gameObject, iTween.Hash("position", pos2, "time", timeFromTo, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}
	
	public override Hashtable GetSaveData ()
	{
		Hashtable ht = base.GetSaveData ();
		// These keys must match the ones SetData reads.
		ht.Add("pos2x", position2.position.x);
		ht.Add("pos2y", position2.position.y);
		ht.Add("pos2z", position2.position.z);
		
		ht.Add("moveTime", timeFromTo);
		
		return ht;
	}
	
	public override void SetData (Hashtable h)
	{
		base.SetData (h);
		// Parsing through ToString accepts values stored as numbers or as strings. The invariant
		// culture expects a period as the decimal mark in any locale.
		Vector3 pos = new Vector3(
			float.Parse(h["pos2x"].ToString(), CultureInfo.InvariantCulture.NumberFormat),
			float.Parse(h["pos2y"].ToString(), CultureInfo.InvariantCulture.NumberFormat),
			float.Parse(h["pos2z"].ToString(), CultureInfo.InvariantCulture.NumberFormat)
		);
		
		position2.position = pos;
		
		timeFromTo = float.Parse(h["moveTime"].ToString(), CultureInfo.InvariantCulture.NumberFormat);
	}
}
