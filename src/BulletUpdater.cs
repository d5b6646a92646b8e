/*
 * Forwards each unpaused frame's Unity Update to the bullet it carries.
 */
using UnityEngine;

using SyderRetro;

public class BulletUpdater : MonoBehaviour {

	public Bullet bullet;
	
	public int chunkID = 0;
	
	void Start () {
	
	}
	
	void OnDestroy (){
		
	}
	
	
	void Update () {
	
	
		if(SyderRetroGame.current.paused) return;
		
		bullet.Update();
	}
	
	
}
