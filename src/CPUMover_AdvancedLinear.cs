/*
 * Moves an enemy in a straight line at a configurable angle, with a random spread on the angle and
 * a random speed multiplier, both fixed at Start. Each frame the base update handles bounces,
 * dodging and clamping first, then Move steps the ship along Direction, signed by the formation's
 * horizontal direction, and resets its facing and roll.
 */
using UnityEngine;
using SyderRetro;

public class CPUMover_AdvancedLinear : CPUMover
{
    public float DirectionDegree;
    public float RandomSpread;
    public float RandomSpeed;
    public Vector3 Direction;

    public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
    public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);

    public override void Start()
    {
        base.Start();

        //Sets the ship rotation towards the direction is moving

        myTransform.rotation = formation.horizontalDirection == 1 ? ROTATION_RIGHT : ROTATION_LEFT;


        DirectionDegree = formation.attributes.GetFloat("DirectionDegree", 0);
        RandomSpread = formation.attributes.GetFloat("RandomSpread", 0);
        RandomSpeed = formation.attributes.GetFloat("RandomSpeed", 0);

        // Becomes a multiplier in [1 - r, 1 + r]; e.g. RandomSpeed 0.2 gives 0.8 to 1.2, and 0
        // gives exactly 1.
        RandomSpeed = UnityEngine.Random.Range(1 - RandomSpeed, 1 + RandomSpeed);

        // Rotates the x axis about y: 0 degrees gives (1,0,0) and 90 gives (0,0,-1).
        Direction = Quaternion.Euler(0, DirectionDegree + UnityEngine.Random.Range(-RandomSpread, RandomSpread), 0) * new Vector3(1, 0, 0);
    }


    public override void Update()
    {
        if (SyderRetro.SyderRetroGame.current.paused)
            return;

        base.Update();
        Move();
    }

    protected virtual void Move()
    {
        // A negative horizontalDirection runs the ship backward along Direction.
        float speed = formation.shipView.logic.speed * Time.deltaTime * formation.horizontalDirection * RandomSpeed;

        //New lines, no more y shifting
        myTransform.position = myTransform.position + Direction * speed;

        formation.shipView.ChangeDirection(formation.horizontalDirection);
        myTransform.rotation = formation.horizontalDirection == 1 ? ROTATION_RIGHT : ROTATION_LEFT;

        if (((EnemyViewShip) formation.shipView)._rollAmount != 0)
        {
            // Rolls by three times the view's roll amount every frame.
            myTransform.Rotate(((EnemyViewShip)formation.shipView)._rollAmount * 3, 0, 0);
        }
    }

    public override Vector3 GetStartOffset()
    {
        if (LevelView.current == null) return Vector3.zero;

        if (myTransform == null) return Vector3.zero;

        // Keeps the current y, and returns zero until both LevelView and myTransform exist.
        return new Vector3(LevelView.current.RightEdgeX, myTransform.position.y, 0);
    }
}
