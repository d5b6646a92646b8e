/*
 * A charging turret. While it may fire, particle systems beside the shooter grow on each call and
 * drive a camera vortex effect centred on them. When a shooter releases a bullet, the particles
 * reset, a white screen fade plays, and the shooter's parent kicks back and then eases home. The
 * particle components are looked up from the shooter's parent during the first pass, so the charge
 * effect only begins on the call after they are found. Destroy removes the vortex component from
 * the camera.
 */
using UnityEngine;

namespace SyderRetro
{
	public class WeaponView_MagTurret : WeaponView {
		protected Transform _goToRecoil;
		protected Vector3 _goToRecoilOriginalPos;
		
		protected ParticleAnimator _particlesAnimator;
		protected ParticleRenderer _particlesRenderer;
		protected ParticleEmitter _particlesEmitter;
		
		protected ParticleAnimator _particles2Animator;
		
		/// <summary>
		/// The vortex effect on the main camera is reused if the camera already has one and is
		/// added here otherwise.
		/// </summary>
		protected VortexEffect _cameraTwirlPP;
		protected Vector2 _cameraAspectFactor;
		
		public override void Initialize ()
		{	
			base.Initialize ();
		}
		
		public override void Update ()
		{
			base.Update ();
		}
		
		public override void Destroy ()
		{
			if (_cameraTwirlPP != null){
				// The vortex component is removed from the camera along with the weapon, even if
				// it was already on the camera before.
				Object.Destroy(_cameraTwirlPP);
			}
			
			base.Destroy ();
		}
		
		public override void Fire ()
		{
			base.Fire ();
			
			if (!CheckFire()) return;
			
			//particles and twirl
			if (_particlesAnimator != null){
				// The charge grows with the time between shots; calls running at 60 fps add about
				// 1 to sizeGrow per second.
				this._particlesRenderer.lengthScale += (Time.deltaTime * 5);
				this._particlesAnimator.sizeGrow += Time.deltaTime;
				this._particles2Animator.sizeGrow += Time.deltaTime;
				if (_cameraTwirlPP == null){
					_cameraTwirlPP = Camera.main.GetComponent<VortexEffect>();
					if (_cameraTwirlPP == null){
						this._cameraTwirlPP = Camera.main.gameObject.AddComponent<VortexEffect>();
						this._cameraTwirlPP.shader = Shader.Find("Hidden/Twirt Effect Shader");
					}
					// Scales the radius by height over width so the twirl stays round on wide
					// screens, whoever added the twirl.
					this._cameraAspectFactor = new Vector2((0f + Screen.height)/Screen.width, 1f);
				}
					// Viewport coordinates place the vortex centre over the particles on screen.
					_cameraTwirlPP.center = Camera.main.WorldToViewportPoint(_particlesAnimator.gameObject.transform.position);
					// The twirl follows the second particle system's growth: a sizeGrow of 2 gives
					// an angle of 100 and a radius of the aspect factor × 0.033.
					_cameraTwirlPP.angle =  _particles2Animator.sizeGrow * 50;
					_cameraTwirlPP.radius = _cameraAspectFactor * _particles2Animator.sizeGrow / 60f;
			}
			
			foreach (BulletShooterView bullet_s in _bulletShooters){
				if (_particlesAnimator == null){
					//particles
					Transform childParticles = bullet_s.transform.parent.FindChild("particles"); 
						_particlesAnimator = childParticles.GetComponent<ParticleAnimator>();
					_particlesRenderer = childParticles.GetComponent<ParticleRenderer>();
					
					//particles2
					Transform childParticles2 = bullet_s.transform.parent.FindChild("particles2"); 
						_particles2Animator = childParticles2.GetComponent<ParticleAnimator>();
				}
				
				Bullet bullet = bullet_s.Fire();
				if (bullet == null) continue;
				
				if (_particlesAnimator != null){
					// Firing discharges the effect, so the growth starts again from zero.
					this._particlesRenderer.lengthScale = 0;
					this._particlesAnimator.sizeGrow = 0;
					this._particles2Animator.sizeGrow = 0;
					
					QuadFaderScript quadFade = QuadFaderScript.CreateFadeIn();
					quadFade.color = Color.white;
					quadFade.maxAlpha = 0.4f;
					quadFade.speed = 0.5f;
				}
				
				if (_goToRecoil == null){
					// The first shooter's parent becomes the recoil object, and its local position
					// at that moment is taken as the rest position.
					_goToRecoil = bullet_s.transform.parent;
					_goToRecoilOriginalPos =  _goToRecoil.transform.localPosition;
				}
					
				// Each bullet kicks the parent 10 units along its local x axis.
				_goToRecoil.Translate(10f,0,0);
				
				bullet.SetStartPosition(bullet_s.transform.position);
				Quaternion rotation = bullet_s.transform.rotation;
				bullet.SetStartRotation(rotation);
				bullet.MuzzleFlash();
			}
			if (_goToRecoil != null){
				// Each call moves the parent 2 × deltaTime of the way back, so at 60 fps about 3%
				// of the gap closes per frame.
				_goToRecoil.transform.localPosition = Vector3.Lerp(_goToRecoil.transform.localPosition, _goToRecoilOriginalPos, 2 * Time.deltaTime);
			}
		}
	}
}
