/*
 * Moves a ship along x at logic speed while its z follows a sine around the z it had at Start.
 * Frequency is in cycles per second and Phase in degrees per formation index, which staggers the
 * ships of a formation. The amplitude eases in from zero toward Amplitude. Move runs before
 * base.Update, so clamping and y pinning apply to the new position.
 */
using UnityEngine;
using SyderRetro;

public class CPUMover_Harmonic : CPUMover
{
    public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
    public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);

    protected Vector3 _originalPosition;

    protected float _amplitude;
    protected float _frequency = 1;
    protected float _targetAmplitude = 30;
    protected float _phase = 30;

    public override void Start()
    {
        base.Start();

        _frequency = formation.attributes.GetFloat("Frequency", 1);
        _targetAmplitude = formation.attributes.GetFloat("Amplitude", 30);
        _phase = formation.attributes.GetFloat("Phase", 30);
        _originalPosition = gameObject.transform.position;
    }

    public override void Update()
    {
        if (SyderRetroGame.current.paused)
            return;
        Move();
        base.Update();
    }

    protected virtual void Move()
    {
        float speed = formation.shipView.logic.speed * Time.deltaTime * formation.horizontalDirection;


        float freq = 2 * Mathf.PI * _frequency;
        // e.g. Phase 30 and index 2 shift the wave by 60 degrees.
        float phs = Mathf.Deg2Rad * _phase * formation.index;

        // Uses Time.time, so all ships share one clock and differ only by phase.
        float y = Mathf.Sin(Time.time * freq - phs) * _amplitude;

        gameObject.transform.position = new Vector3(gameObject.transform.position.x + speed, gameObject.transform.position.y, _originalPosition.z + y);

        gameObject.transform.rotation = formation.horizontalDirection == 1 ? ROTATION_RIGHT : ROTATION_LEFT;


        formation.shipView.ChangeDirection(formation.horizontalDirection);

        // Closes a tenth of the gap each frame, so from 0 toward 30 it goes 3, 5.7, 8.1; the rate
        // depends on frame rate.
        _amplitude += (_targetAmplitude - _amplitude) / 10;

    }

    public override Vector3 GetStartOffset()
    {
        return new Vector3(LevelView.current.RightEdgeX, 0, 0);
    }
}
