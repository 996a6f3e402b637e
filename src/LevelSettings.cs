using UnityEngine;
using System.Collections;

/// <summary>
/// Used in level editor, and to attach ball_plan prefabs to level
/// </summary>
public class LevelSettings : MonoBehaviour {
	public Projectile[] projectiles; // Which prefabs are the projectiles in the level.
	
	private void Awake () {
		if (Application.isEditor) {
			ProjectileManager.projectiles = projectiles;
		}
	}


	public Hashtable GetSaveData (){
		Hashtable save_hash = new Hashtable();
		
		save_hash.Add("prefabname", gameObject.name);
		
		save_hash.Add("projCount", projectiles.Length);
		for(int i = 0; i < projectiles.Length; i++) {
			save_hash.Add("proj" + i, projectiles[i].gameObject.name);
		}
		
		return save_hash;
	}
	
	public void SetData(Hashtable h)
	{
		int projCount = int.Parse(h["projCount"].ToString());
		ProjectileManager.projectiles = new Projectile[projCount];
		projectiles = new Projectile[projCount];
		
		for (int i = 0; i < projCount; i++) {
			string projName = (string)h["proj" + i];
			Projectile pj = (Projectile)Resources.Load(projName, typeof(Projectile));
			
			ProjectileManager.projectiles[i] = pj;
			projectiles[i] = pj;
		}
	}
}
