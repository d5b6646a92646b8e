using UnityEngine;
using SyderRetro;

/// <summary>
/// This is supposed to be the standard linear mover for the enemies.
/// </summary>
public class CPUMover_Linear : CPUMover
{
    public static Quaternion ROTATION_LEFT = Quaternion.Euler(0, 0, 0);
    public static Quaternion ROTATION_RIGHT = Quaternion.Euler(0, 180, 0);

    public override void Start()
    {
        gameObject.transform.rotation = formation.horizontalDirection == 1 ? ROTATION_RIGHT : ROTATION_LEFT;
        base.Start();
    }


    public override void Update()
    {
        if (SyderRetroGame.current.paused)
            return;

        base.Update();
        Move();
    }

    protected virtual void Move()
    {
        //This is how the enemies move :)

        float speed = formation.shipView.logic.speed * Time.deltaTime * formation.horizontalDirection;


        //The index is added to the cosine so it does not follow the same pattern at its entrance. 

        gameObject.transform.position = new Vector3(gameObject.transform.position.x + speed, gameObject.transform.position.y,
            gameObject.transform.position.z + Mathf.Cos((Time.time * 3) + formation.index) * Time.deltaTime);


        formation.shipView.ChangeDirection(formation.horizontalDirection);
        gameObject.transform.rotation = formation.horizontalDirection == 1 ? ROTATION_RIGHT : ROTATION_LEFT;

        //we know the GenericShipView is an EnemyViewShip
        if (((EnemyViewShip)formation.shipView)._rollAmount != 0)
        {
            // Rotate is relative, so a nonzero roll adds on after the rotation reset each frame.
            gameObject.transform.Rotate(((EnemyViewShip)formation.shipView)._rollAmount, 0, 0);
        }
    }

    public override Vector3 GetStartOffset()
    {
        return new Vector3(LevelView.current.RightEdgeX, 0, 0);
    }
}
