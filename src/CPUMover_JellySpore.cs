/*
 * A harmonic mover that shies away from the player: within 3 units, or 10 when the player has
 * shields, it turns toward the player and backs off with particles, and it keeps backing off for
 * about a second after contact ends. With no player ship it only runs the harmonic movement.
 */
using UnityEngine;
using SyderRetro;

public class CPUMover_JellySpore : CPUMover_Harmonic
{
    protected Transform _playerTransform;

    protected float _bounce;


    protected override void Move()
    {
        if (PlayerViewShip.current.shipGameObject == null)
        {
            base.Move();
            return;
        }

        _playerTransform = PlayerViewShip.current.shipGameObject.transform;

        var dist = (_playerTransform.position - gameObject.transform.position).magnitude;


        var maxDist = 3f;
        if (PlayerViewShip.current.HasShields())
        {
            maxDist = 10f;
        }

        if (dist < maxDist)
        {
            // Each contact restarts the one-second retreat at full strength.
            _bounce = 1;
            MoveBackAndDoParticles();
        }
        else
        {
            if (_bounce > 0)
            {
                MoveBackAndDoParticles();
                _bounce -= Time.deltaTime;
                // The wave starts again from where the retreat ended, growing in as on entry.
                if (_bounce <= 0)
                {
                    _originalPosition = gameObject.transform.position;
                    _amplitude = 0;
                }
            }
            else
            {
                base.Move();
            }
        }
    }

    public void MoveBackAndDoParticles()
    {
        // Faces the player first, so the backward translate below moves the ship away from it.
        var q = Quaternion.LookRotation(_playerTransform.position - gameObject.transform.position);
        gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, q, Time.deltaTime * 10);


        // Speed fades from logic speed plus 10 down to logic speed as _bounce drops; during
        // contact _bounce stays at 1.
        gameObject.transform.Translate(0, 0, -(formation.shipView.logic.speed * 1f + 10f * _bounce) * Time.deltaTime);

        // A new particle object per call, each given an AutoDestroyScript duration of 0.9.
        var effect = SyderRetro.ResourcesManager.Self.LoadCommonPreafab("Particles01");
        effect.transform.parent = gameObject.transform;
        effect.transform.localPosition = Vector3.zero;
        var ads = effect.AddComponent<AutoDestroyScript>();
        ads.duration = 0.9f;
    }

}
