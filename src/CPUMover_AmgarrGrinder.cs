/*
 * A linear mover that reacts to the player within 30 units: it turns toward the player and closes
 * in at half speed, and is pushed back with a particle burst when closer than 10 units with
 * shields up or 3 without. BounceBack starts a 0.1-second retreat that runs before any chase or
 * linear move resumes. With no player ship it moves like the base linear mover.
 */
using UnityEngine;
using SyderRetro;

public class CPUMover_AmgarrGrinder : CPUMover_Linear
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
                    // Can run in the same frame as the chase below, so the net motion that frame
                    // is a retreat of 10 units a second.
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
                var q = Quaternion.LookRotation(_playerTransform.position - gameObject.transform.position);
                gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, q, Time.deltaTime * 10);

                gameObject.transform.Translate(0, 0, formation.shipView.logic.speed * 0.5f * Time.deltaTime);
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
        // Moves backward along its own z; e.g. logic speed 20 gives 20 units a second with the
        // default extra of 10, or 10 with 0.
        gameObject.transform.Translate(0, 0, -(formation.shipView.logic.speed * 0.5f + speed) * Time.deltaTime);

        // A new particle object is attached on every call, so one is created each frame while
        // retreating, each given an AutoDestroyScript with duration 0.9.
        var effect =    SyderRetro.ResourcesManager.Self.LoadCommonPreafab("Particles01");
        effect.transform.parent = gameObject.transform;
        effect.transform.localPosition = Vector3.zero;
        var ads = effect.AddComponent<AutoDestroyScript>();
        ads.duration = 0.9f;

    }

    public void BounceBack()
    {
        // Counted down by deltaTime in Move.
        _bounce = 0.1f;
    }

}
