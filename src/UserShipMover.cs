/*
 * Drives the player ship each frame from input, layering temporary effects over the base move:
 * hyper speed after holding forward, a decaying push from ExtraForce, a collision bounce, and an
 * edge bounce. Update builds moveVector through GetInputMoveVector and these layers, translates
 * the ship in local space with moveVector.y as local x and moveVector.x as local z, and clamps it
 * to LevelView.current.gameArea. It then reports speeds to the player view and accumulates
 * distance and top horizontal speed, which OnDestroy adds to the level stats.
 */
using UnityEngine;
using SyderRetro;

public class UserShipMover : ShipScript, IMover
{
    protected ISyderInputManager _input;
    /// <summary>
    /// Holds the instance whose Start ran most recently.
    /// </summary>
    public static UserShipMover current;
    public bool extraSpeedOn;
    public Vector3 directionVector;
    public Vector3 bounceVector;
    public Vector2 innerEdges;
    public Vector2 innerEdgesReal;
    public Vector3 targetWindow;
    protected Vector3 _lastMoveVector = Vector3.zero;
    protected Vector3 _lastMoveDirection = Vector3.one;
    protected GameObject _boxCollider;
    public int nFlips;
    public float maxReachedSpeedX;

    protected Vector3 _lastPosition = Vector3.zero;
    protected Vector3 _lastDeltaPosition = Vector3.zero;
    public Vector3 moveVector = Vector3.zero;
    protected Vector3 moveDirection = Vector3.one;
    protected Vector3 _extraVector = Vector3.zero;
    /// <summary>
    /// Strength of the active collision bounce. Bounce sets it to 0.5, and Update decays it while
    /// it is above zero.
    /// </summary>
    private float _collisionBounce = 0f;
    private Vector3 _bounceVector;
    protected float _shipIntroTime;
    protected GameObject _shipIntroTarget;
    public bool flipFlag = true;
    /// <summary>
    /// Running sum of absolute world movement: x holds world x and y holds world z.
    /// </summary>
    public Vector2 totalVector = Vector3.zero;
    private float frontTime = 0f;
    /// <summary>
    /// GetInputMoveVector overwrites these hyper-speed defaults from shipView.logic on every call,
    /// except the thrust threshold, which stays 0.5.
    /// </summary>
    private float hyperSpeedStartTime = 1.5f;
    private float hyperSpeedThrustThresold = .5f;
    private Vector3 extraSpeedVect = Vector3.zero;
    private float hyperSpeedAcceleration = 10f;
    private float hyperSpeedDeceleration = 2f;
    private float maxExtraSpeed = 50f;
    private float extraSpeed = 0f;

    public PlayerViewShip playerShipView
    {
        get { return (PlayerViewShip)_shipView; }
    }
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
        // Returns (horizontal, vertical) by swapping moveVector's x and y to match the axes Update
        // translates along.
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
        // Screen x window from 14% to 99% of the width, for example 140 to 990 pixels on a
        // 1000-pixel screen. Clamp mirrors it when the ship faces left.
        this.innerEdges = (new Vector2(.14f, .99f)) * Screen.width;
        this.innerEdgesReal = this.innerEdges;
        UserShipMover.current = this;

        // shipView must already be assigned here. It is handed to the particle component and read
        // every frame in GetInputMoveVector.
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
        // _extraVector loses 3 × deltaTime of its length each frame. Above 0.1 it moves the ship
        // directly; from 1 upward it also shrinks the input move, for example magnitude 2 divides
        // moveVector by 20.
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
            // Input is first cut to a quarter. Bounce x then feeds vertical movement and bounce z
            // feeds horizontal movement.
            moveVector += new Vector3(_bounceVector.x * _collisionBounce, _bounceVector.z * _collisionBounce, 0);
            // Each frame removes a tenth of the strength plus deltaTime / 10. For example, 0.5 at
            // 0.02 s drops to 0.448, then to about 0.401.
            _collisionBounce -= _collisionBounce / 10f + (Time.deltaTime / 10f);
        }

        // punto de movimiento
        moveDirection = new Vector3(
            moveVector.x == 0 ? _lastMoveDirection.x : Mathf.Sign(moveVector.x),
            moveVector.y == 0 ? _lastMoveDirection.y : Mathf.Sign(moveVector.y),
            moveVector.z == 0 ? _lastMoveDirection.z : Mathf.Sign(moveVector.z)
            );
        // This runs after moveDirection is derived, so an active edge bounce overrides both
        // moveVector.y and the horizontal sign. Any axis with zero movement keeps the previous
        // sign.
        this.EdgeBounceUpdate();
        // mover con respecto a la direccion
        gameObject.transform.Translate(moveVector.y, 0f, moveVector.x);
        // clamp
        this.Clamp();

        // These are this frame's displacements, not per-second speeds.
        playerShipView.SetVerticalSpeed(moveVector.x);
        playerShipView.SetHorizontalSpeed(moveVector.y);
        _lastMoveDirection = moveDirection;
        _lastMoveVector = moveVector;
        // Measured after Clamp, so it includes pushes, bounces and clamping, not just moveVector.
        _lastDeltaPosition = gameObject.transform.position - _lastPosition;

        // seteo distancia
        float actualDistanceX = Mathf.Abs(_lastDeltaPosition.x);
        // Absolute distances mean back-and-forth travel counts in full. The speed record below
        // converts this frame's x distance to units per second, for example 0.3 units in 0.02 s
        // gives 15.
        totalVector.x += actualDistanceX;
        totalVector.y += Mathf.Abs(_lastDeltaPosition.z);

        // seteo velocidad
        actualDistanceX = actualDistanceX * (1f / Time.deltaTime);
        
        // chequeo record de velocidad
        if (maxReachedSpeedX < actualDistanceX)
            maxReachedSpeedX = actualDistanceX;
    }

    public override void Destroy()
    {
        // Reached through ShipScript.OnDisable, so the input handler is removed whenever the
        // component is disabled or destroyed.
        this._input.OnChangeDirection -= hChangeDirection;

        base.Destroy();
    }

    /// <summary>
    /// Unity calls this on destruction; it adds this instance's odometer totals and top speed to
    /// the level stats.
    /// </summary>
    public void OnDestroy()
    {
        // guardo stats en caso de que termine el nivel natural
        SyderRetroStats.Self.LevelStatAdd("PlayerOdometerX", totalVector.x);
        SyderRetroStats.Self.LevelStatAdd("PlayerOdometerY", totalVector.y);
        SyderRetroStats.Self.LevelStatAdd("PlayerMaxSpeed", maxReachedSpeedX);
    }

    protected Vector3 GetInputMoveVector()
    {

        // Tuning is re-read every frame, so changes on shipView.logic take effect immediately.
        maxExtraSpeed = shipView.logic.hyperSpeedMax;
        hyperSpeedStartTime = shipView.logic.hyperSpeedStartTime;
        hyperSpeedAcceleration = shipView.logic.hyperSpeedAcceleration;
        hyperSpeedDeceleration = shipView.logic.hyperSpeedDeceleration;

        Vector3 baseSpeedVect = _input.MoveVector;

        // Times how long input y, taken along the facing direction, stays above 0.5. Any frame
        // below that resets the timer.
        if (baseSpeedVect.y * shipView.horizontalDirection > hyperSpeedThrustThresold)
        {
            frontTime += Time.deltaTime;
        }
        else
        {
            frontTime = 0f;
        }

        // si se mueve en horizontal y adelante
        if (frontTime > hyperSpeedStartTime)
        {
            // Hyper speed builds linearly along the facing direction; acceleration 10 adds 10
            // units per second each second, up to ±maxExtraSpeed.
            extraSpeedVect += new Vector3(0f, (hyperSpeedAcceleration * Time.deltaTime) * shipView.horizontalDirection, 0f);
            extraSpeedOn = shipView.extraSpeedOn = true;
        }
        else
        {
            // Once the forward push stops, extra speed eases toward zero, losing deceleration ×
            // deltaTime of its value per frame.
            extraSpeedVect = Vector3.Lerp(extraSpeedVect, Vector3.zero, (Time.deltaTime * hyperSpeedDeceleration));
            extraSpeedOn = shipView.extraSpeedOn = false;
        }
        extraSpeedVect = new Vector3(0f, Mathf.Clamp(extraSpeedVect.y, -maxExtraSpeed, maxExtraSpeed), 0f);

        // ajustar a DeltaTime de frame y velocidad de la nave
        float speedDelta = shipView.logic.speed * Time.deltaTime;
        Vector3 baseMoveVect = baseSpeedVect * speedDelta;
        // Base input is scaled by ship speed and deltaTime, extra speed only by deltaTime. For
        // example, speed 20, input y 1 and extra 10 at 0.02 s give 0.4 + 0.2 = 0.6 units this
        // frame.
        return baseMoveVect + (extraSpeedVect * Time.deltaTime);
    }

    /// <summary>
    /// Se llama cuando el player sufrio una colision con algo
    /// </summary>
    /// <param name="bounceVector"></param>
    public void Bounce(Vector3 bounceVector)
    {
        // A hit restarts the strength at 0.5 only when no bounce is active. Otherwise only the
        // direction is replaced and the decay continues.
        if (_collisionBounce <= 0)
        {
            _collisionBounce = .5f;
        }
        _bounceVector = bounceVector;
    }

    public void ExtraForce(Vector3 extraForce)
    {
        // The force is quadrupled and the total is capped at length 4, so repeated calls saturate
        // instead of stacking.
        extraForce *= 4f;
        _extraVector = _extraVector + extraForce;
        _extraVector = Vector3.ClampMagnitude(_extraVector, 4f);
    }

    protected void Clamp()
    {
        Rect clampFrame = LevelView.current.gameArea;
        // Detection runs before clamping so it still sees a position outside the area. The clamp
        // forces world y to 0 and maps the rect's y and height onto world z.
        this.EdgeBounceDetection(clampFrame);
        gameObject.transform.position =
            new Vector3(
                    Mathf.Clamp(gameObject.transform.position.x, clampFrame.x, clampFrame.x + clampFrame.width),
                    0f,
                    Mathf.Clamp(gameObject.transform.position.z, clampFrame.y, clampFrame.y + clampFrame.height)
            );

        targetWindow = innerEdges;
        if (shipView.horizontalDirection < 0)
        {
            // Facing left mirrors the window, so (140, 990) on 1000 pixels becomes (10, 860).
            // innerEdgesReal eases toward the target by 2 × deltaTime per frame.
            targetWindow = new Vector3(Screen.width - innerEdges.y, Screen.width - innerEdges.x);
        }
        innerEdgesReal = Vector2.Lerp(innerEdgesReal, targetWindow, 2 * Time.deltaTime);
    }

    public void DirectionSwitch()
    {
        // While flipFlag is false, direction-change input is ignored.
        if (!flipFlag)
            return;

        moveDirection.y = moveDirection.y * -1f;
        playerShipView.ChangeDirection(playerShipView.horizontalDirection * -1);
        // Adds a push of half the current move vector, which ExtraForce quadruples to twice the
        // move vector. The flip is also counted in the level stats.
        this.ExtraForce(new Vector3(moveVector.x, moveVector.y, 0f) * .5f);
        SyderRetroStats.Self.LevelStatAdd("PlayerFlipCount", 1f);
    }

    protected float _edgeBounce = 1f;
    protected bool _bounceFromRight;
    protected bool _bounceFromLeft;
    protected void EdgeBounceDetection(Rect rect)
    {
        // Crossing the left side turns the ship right and starts a positive bounce; crossing the
        // right side turns it left and starts a negative one.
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
    /// While a bounce is active, each frame sets moveVector.y to _edgeBounce as a raw per-frame
    /// step and moves _edgeBounce toward zero by deltaTime; 0.8 at 0.02 s lasts 40 frames. Once it
    /// crosses zero the flag clears. If both flags are set, the right flag wins.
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
    /// Reverses the facing and starts the same 0.8 edge bounce as hitting an area side, pushing the
    /// ship along its new facing.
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

    /// <summary>
    /// Subscribed to the input's OnChangeDirection in Start and removed in Destroy.
    /// </summary>
    public void hChangeDirection()
    {
        DirectionSwitch();
    }

    public void Collided(Collider otherCollider)
    {
    }

    /// <summary>
    /// Draws an X from four diagonal Debug.DrawRay lines in the xz plane at origin.
    /// </summary>
    public void DrawX(Vector3 origin, Color color)
    {
        Debug.DrawRay(origin, (Vector3.forward + Vector3.left), color);
        Debug.DrawRay(origin, (Vector3.back + Vector3.right), color);
        Debug.DrawRay(origin, (Vector3.forward + Vector3.right), color);
        Debug.DrawRay(origin, (Vector3.back + Vector3.left), color);
    }
}
