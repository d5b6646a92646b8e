/*
 * Turns a shooter definition into fired bullets for a weapon. The constructor finds the bullet
 * definition and resolves its view class by name, and Update accumulates elapsed time. When the
 * rate check passes, Fire takes a bullet of that class from BulletFactory, wires it to this
 * shooter and weapon, spends one ammo and records sound and stats.
 */
using System;
using UnityEngine;

namespace SyderRetro
{
	
	public class BulletShooterView
	{
		protected BulletShooterDef _def;
		protected BulletDef _bulletDef;
		protected Type _bulletViewClass;
		public Transform transform;
		public WeaponView weaponOwner;
	
		public BulletShooterView(BulletShooterDef definition)
		{
			_def = definition;
			_bulletDef = SyderRetroDef.Self.GetBulletDef(_def.bulletClassName);
			
			// Without a bullet definition, the view class stays null and the timer starts at zero.
			if(_bulletDef == null) return;
			
			_bulletViewClass = ReflectionUtils.GetTypeUsingAssembly("SyderRetro."+ _bulletDef.viewClassName, this);
			
			// Starting the timer at one full period lets the first Fire succeed once any time has
			// passed, when delay and jitter are zero.
			_freqTime = _def.shotFrequency;
		}
		
		public void Update ()
		{
			_freqTime += Time.deltaTime;
		}
		
		protected float _freqTime = 0;
		protected bool _alreadyFired = false;
		protected float _frequencyError = -1.0f;	
				
		public Bullet Fire ()
		{
			if(!CheckFreq()) return null;
			
			Bullet bullet = BulletFactory.Self.GetBullet(_bulletViewClass) as Bullet;
			
			if(bullet == null) return null;
			
		
			
			// owner is set first because its setter runs InitializeOwner. SetDef comes before
			// AddCollider so stats are in place before the bullet can collide.
			bullet.owner = weaponOwner;
			bullet.shooter = this;
			bullet.UpdateShooter();
			bullet.SetDef(_bulletDef);
			bullet.collisionTag = weaponOwner.owner.collisionTag;
			bullet.AddCollider();
			
			weaponOwner.logic.SubtractAmmo(1.0f);
			
			if(!string.IsNullOrEmpty(bullet.def.Sfx)){
				if(!weaponOwner.alreadyPlayedSound){

					SyderRetroAudio.Self.PlaySound(bullet.def.Sfx, transform.position);
				}
			}
			
			if(weaponOwner.ownerShip is PlayerViewShip){
				if(weaponOwner.def.isBomb == "false"){
					SyderRetroStats.Self.LevelStatAdd("PlayerBulletsFired", 1);
				} else {
					SyderRetroStats.Self.LevelStatAdd("PlayerBombsFired", 1);
				}
			}
			
			return bullet;
		}
		
		protected bool CheckFreq ()
		{
			float frequencyError = 0;
			
			// -1 means the jitter has not been read yet. It is read once from the weapon's
			// FrequencyError attribute, and zero turns jitter off.
			if(_frequencyError < 0){
				_frequencyError = weaponOwner.logic.attributes.GetFloat("FrequencyError", 0);
			}
			
			if(_frequencyError != 0){
				frequencyError = UnityEngine.Random.Range(-_frequencyError, _frequencyError);
			}
			
			// Fires once the timer passes period plus delay plus jitter, then carries the
			// overshoot back as a deficit. With period 0.5, delay 0 and timer 0.52, the timer
			// becomes -0.02, so the next shot needs another 0.52 seconds. The clamp stops a long
			// stall from pushing the timer below minus one period.
			if(_freqTime > _def.shotFrequency + _def.delay +frequencyError){
				_freqTime = _def.delay - (_freqTime - (_def.shotFrequency + _def.delay));
				
				if(_freqTime < -_def.shotFrequency) {
					_freqTime = -_def.shotFrequency;
				}
				
				return true;
			}
			
			return false;
		}
	}
}
