/*
 * Moves the player ship each frame from input scaled by ship speed. It uses the same push,
 * collision-bounce and edge-bounce layers as UserShipMover but has no hyper speed and records no
 * stats. Update builds moveVector, applies the layers and translates the ship with moveVector.y on
 * local x and moveVector.x on local z. Clamp then keeps the ship inside LevelView.current.gameArea
 * and inside a screen-x window that eases toward the facing side. Direction-change input arrives
 * through the OnChangeDirection subscription made in Start and removed in Destroy.
 */
using UnityEngine;
using SyderRetro;

public class UserShipMover_selveza : ShipScript, IMover
{
    protected ISyderInputManager _input;
    /// <summary>
    /// Holds the most recently started instance.
    /// </summary>
    public static UserShipMover_selveza current;
    public Vector3 directionVector;
    public Vector3 bounceVector;
    public Vector2 innerEdges;
    public Vector2 innerEdgesReal;
    public Vector3 targetWindow;
    protected Vector3 _lastMoveVector = Vector3.zero;
    protected Vector3 _lastMoveDirection = Vector3.one;
    protected GameObject _boxCollider;

    protected Vector3 _lastPosition = Vector3.zero;
    protected Vector3 _lastDeltaPosition = Vector3.zero;
    public Vector3 moveVector = Vector3.zero;
    protected Vector3 moveDirection = Vector3.one;
    protected Vector3 _extraVector = Vector3.zero;
    private float _collisionBounce = 0f;
    private Vector3 _bounceVector;
    protected float _shipIntroTime;
    protected GameObject _shipIntroTarget;

    public PlayerViewShip playerShipView
    {
        get { return (PlayerViewShip)_shipView; }
    }
    public bool flipFlag = true; // seteable [true, false]
    public Vector3 lastPosition
    {
        get { return _lastPosition; }
    }
    public Vector3 lastDeltaPosition
    {
        get { return _lastDeltaPosition; }
    }
    public Vector2 SpeedVector
    {
        get
        {
            return new Vector2(moveVector.y, moveVector.x);
        }
    }

    /// <summary>
    /// Gestion del Movimiento automatico del Player
    /// </summary>
    public override void Start()
    {
        base.Start();
        this._input = ApplicationManager.Services.Get<ISyderInputManager>();
        this._input.OnChangeDirection += hChangeDirection;
        // Screen x window from 14% to 99% of the width, for example 140 to 990 on a 1000-pixel
        // screen.
        this.innerEdges = (new Vector2(.14f, .99f)) * Screen.width;
        this.innerEdgesReal = this.innerEdges;
        UserShipMover_selveza.current = this;

        // shipView must be assigned before Start, since it is passed on here and read every frame.
        gameObject.AddComponent<EngineParticlesScript>().shipView = this.shipView;
    }

    public override void Update()
    {
        if (SyderRetroGame.current.paused)
            return;

        // resetear
        _lastPosition = gameObject.transform.position;

        // obtener direccion de input
        moveVector = GetInputMoveVector();

        // chequear extraVector interno
        _extraVector = Vector3.Lerp(_extraVector, Vector3.zero, 3 * Time.deltaTime);
        // The push loses 3 × deltaTime of its length per frame. Above 0.1 it translates the ship;
        // from 1 upward it also divides the input move by ten times its magnitude.
        float magExtrVect = _extraVector.magnitude;
        if (magExtrVect > .1f)
        {
            if (magExtrVect >= 1f)
            {
                moveVector /= (magExtrVect * 10f);
            }
            gameObject.transform.Translate(_extraVector * 10f * Time.deltaTime);
        }

        // chequear colision y rebote
        if (_collisionBounce > 0)
        {
            moveVector /= 4f;
            moveVector += new Vector3(_bounceVector.x * _collisionBounce, _bounceVector.z * _collisionBounce, 0);
            // The strength drops by a tenth plus deltaTime / 10 per frame, for example 0.5 to
            // 0.448 at 0.02 s.
            _collisionBounce -= _collisionBounce / 10f + (Time.deltaTime / 10f);
        }

        // punto de movimiento
        moveDirection = new Vector3(
            moveVector.x == 0 ? _lastMoveDirection.x : Mathf.Sign(moveVector.x),
            moveVector.y == 0 ? _lastMoveDirection.y : Mathf.Sign(moveVector.y),
            moveVector.z == 0 ? _lastMoveDirection.z : Mathf.Sign(moveVector.z)
            );
        // An active edge bounce overrides the horizontal move and direction sign that were just
        // derived.
        this.EdgeBounceUpdate();
        // mover con respecto a la direccion
        gameObject.transform.Translate(moveVector.y, 0f, moveVector.x);
        // clamp
        this.Clamp();

        playerShipView.SetVerticalSpeed(moveVector.x);
        playerShipView.SetHorizontalSpeed(moveVector.y);

        _lastMoveDirection = moveDirection;
        _lastMoveVector = moveVector;
        // The delta includes both the area clamp and the screen-window clamp.
        _lastDeltaPosition = gameObject.transform.position - _lastPosition;
    }

    public override void Destroy()
    {
        // Called through ShipScript.OnDisable, so the subscription ends whenever the component is
        // disabled or destroyed.
        this._input.OnChangeDirection -= hChangeDirection;

        base.Destroy();
    }

    protected Vector3 GetInputMoveVector()
    {
        // ajustar a DeltaTime de frame y velocidad de la nave
        float speedDelta = shipView.logic.speed * Time.deltaTime;
        // Per-frame displacement: input (0, 1) at speed 20 and 0.02 s gives 0.4 units
        // horizontally.
        return _input.MoveVector * speedDelta;
    }

    /// <summary>
    /// Se llama cuando el player sufrio una colision con algo
    /// </summary>
    /// <param name="bounceVector"></param>
    public void Bounce(Vector3 bounceVector)
    {
        // Strength resets to 0.5 only when no bounce is running; otherwise only the direction
        // changes.
        if (_collisionBounce <= 0)
        {
            _collisionBounce = .5f;
        }
        _bounceVector = bounceVector;
    }

    public void ExtraForce(Vector3 extraForce)
    {
        // Quadrupled, then the total length is capped at 4.
        extraForce *= 4f;
        _extraVector = _extraVector + extraForce;
        _extraVector = Vector3.ClampMagnitude(_extraVector, 4f);
    }

    protected void Clamp()
    {
        Rect clampFrame = LevelView.current.gameArea;
        // Runs before the clamp so it sees an out-of-area position.
        this.EdgeBounceDetection(clampFrame);
        gameObject.transform.position =
            new Vector3(
                    Mathf.Clamp(gameObject.transform.position.x, clampFrame.x, clampFrame.x + clampFrame.width),
                    0f,
                    Mathf.Clamp(gameObject.transform.position.z, clampFrame.y, clampFrame.y + clampFrame.height)
            );

        // Requires Camera.main and reads the ship's screen position after the area clamp.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        targetWindow = innerEdges;
        if (shipView.horizontalDirection < 0)
        {
            // Facing left mirrors the window, so (140, 990) becomes (10, 860) on 1000 pixels.
            // innerEdgesReal eases toward it by 2 × deltaTime per frame.
            targetWindow = new Vector3(Screen.width - innerEdges.y, Screen.width - innerEdges.x);
        }
        innerEdgesReal = Vector2.Lerp(innerEdgesReal, targetWindow, 2 * Time.deltaTime);
        // A screen x outside the eased window is pulled onto the nearer edge, for example 50
        // becomes 140 with window (140, 990). The screen depth is kept so ScreenToWorldPoint
        // returns a point at the same distance from the camera.
        if (screenPos.x < innerEdgesReal.x || screenPos.x > innerEdgesReal.y)
        {
            gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(
                Mathf.Clamp(screenPos.x, innerEdgesReal.x, innerEdgesReal.y),
                screenPos.y,
                screenPos.z)
            );
        }
    }

    public void DirectionSwitch()
    {
        if (!flipFlag)
            return;

        // Flips the horizontal sign and the ship's facing, then adds a push of half the move
        // vector, which ExtraForce quadruples.
        moveDirection.y = moveDirection.y * -1f;
        playerShipView.ChangeDirection(playerShipView.horizontalDirection * -1);
        // Extra Force
        this.ExtraForce(new Vector3(moveVector.x, moveVector.y, 0f) * .5f);
    }

    protected float _edgeBounce = 1f;
    protected bool _bounceFromRight;
    protected bool _bounceFromLeft;
    protected void EdgeBounceDetection(Rect rect)
    {
        // Left-side crossing turns the ship right with a positive bounce; right-side crossing
        // turns it left with a negative one.
        if (gameObject.transform.position.x < rect.x)
        {
            playerShipView.ChangeDirection(1);
            _edgeBounce = .8f;
            _bounceFromRight = true;
        }
        if (gameObject.transform.position.x > rect.x + rect.width)
        {
            playerShipView.ChangeDirection(-1);
            _edgeBounce = -.8f;
            _bounceFromLeft = true;
        }
    }

    /// <summary>
    /// Each active frame sets moveVector.y to _edgeBounce as a raw per-frame step and moves it
    /// toward zero by deltaTime; 0.8 at 0.02 s lasts 40 frames, then the flag clears.
    /// </summary>
    protected void EdgeBounceUpdate()
    {
        if (_bounceFromRight)
        {
            if (_edgeBounce < 0)
            {
                _edgeBounce = 0f;
                _bounceFromRight = false;
            }
            else
            {
                moveVector.y = _edgeBounce;
                _edgeBounce -= Time.deltaTime;
                _lastMoveDirection.y = moveDirection.y = 1f;
            }
        }
        else if (_bounceFromLeft)
        {
            if (_edgeBounce > 0)
            {
                _edgeBounce = 0f;
                _bounceFromLeft = false;
            }
            else
            {
                moveVector.y = _edgeBounce;
                _edgeBounce += Time.deltaTime;
                _lastMoveDirection.y = moveDirection.y = -1f;
            }
        }
    }

    /// <summary>
    /// Reverses the facing and starts a 0.8 edge bounce along the new facing.
    /// </summary>
    public void ObstacleBounce()
    {
        if (playerShipView.horizontalDirection < 0)
        {
            playerShipView.ChangeDirection(1);
            _edgeBounce = .8f;
            _bounceFromRight = true;
        }
        else
        {
            playerShipView.ChangeDirection(-1);
            _edgeBounce = -.8f;
            _bounceFromLeft = true;
        }
    }

    public void hChangeDirection()
    {
        DirectionSwitch();
    }

    public void Collided(Collider otherCollider)
    {
    }

    /// <summary>
    /// Draws an X from four diagonal debug rays in the xz plane.
    /// </summary>
    public void DrawX(Vector3 origin, Color color)
    {
        Debug.DrawRay(origin, (Vector3.forward + Vector3.left), color);
        Debug.DrawRay(origin, (Vector3.back + Vector3.right), color);
        Debug.DrawRay(origin, (Vector3.forward + Vector3.right), color);
        Debug.DrawRay(origin, (Vector3.back + Vector3.left), color);
    }
}
