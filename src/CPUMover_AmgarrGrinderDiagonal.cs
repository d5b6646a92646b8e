/*
 * Uses the same close-range push-back and BounceBack retreat as the linear grinder, but on the
 * linear-and-diagonal mover: inside 30 units it keeps the base movement instead of turning to
 * chase the player. A retreat with particles runs in local z, either before the base move or in
 * place of it.
 */
using UnityEngine;
using SyderRetro;

public class CPUMover_AmgarrGrinderDiagonal : CPUMover_LinearAndDiagonal
{
    protected Transform _playerTransform;

	protected float _bounce = 0;
	
	
    protected override void Move()
    {
        if (PlayerViewShip.current.shipGameObject == null)
        {
            base.Move();
            return;
        }

        _playerTransform = PlayerViewShip.current.shipGameObject.transform;

        var dist = (_playerTransform.position - gameObject.transform.position).magnitude;

        if (dist < 30)
        {
            if (PlayerViewShip.current.HasShields())
            {
                if (dist < 10)
                {
                    // Pushes back at half speed plus 10 in the same frame as the base move below.
                    MoveBackAndDoParticles();
                }
            }
            else
            {
                if (dist < 3)
                {
                    MoveBackAndDoParticles();
                }
            }

            if (_bounce <= 0)
            {
                base.Move();
            }
            else
            {
                MoveBackAndDoParticles(0);
                _bounce -= Time.deltaTime;
            }
        }
        else
        {
            if (_bounce > 0)
            {
                MoveBackAndDoParticles(0);
                _bounce -= Time.deltaTime;
            }
            else
            {
                base.Move();
            }
        }
    }

    public void MoveBackAndDoParticles()
    {
        MoveBackAndDoParticles(10f);
    }

    public void MoveBackAndDoParticles(float speed )
    {
        // Backward along the ship's own z at half the logic speed plus the given extra; 0 gives
        // the slower bounce retreat.
        gameObject.transform.Translate(0, 0, -(formation.shipView.logic.speed * 0.5f + speed) * Time.deltaTime);

        // Attaches a fresh particle object per call, with an AutoDestroyScript duration of 0.9.
        var effect =    SyderRetro.ResourcesManager.Self.LoadCommonPreafab("Particles01");
        effect.transform.parent = gameObject.transform;
        effect.transform.localPosition = Vector3.zero;
        var ads = effect.AddComponent<AutoDestroyScript>();
        ads.duration = 0.9f;

    }

    public void BounceBack()
    {
        // Lasts 0.1 seconds of game time.
        _bounce = 0.1f;
    }

}
