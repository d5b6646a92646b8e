/*
 * Drives an enemy ship's movement each frame, and the derived movers build on it by overriding
 * Update or Move. Update refreshes the wave's flip rectangle, advances any running edge bounce,
 * checks the game area or a player-centred rectangle for a turn, runs the obstacle dodger, then
 * clamps the position. LateUpdate then adds the dodge and collision push offsets and records the
 * per-frame speed. Wave-wide state sits on formation.wave: UpdateCustomAreaFlip sets its
 * customFlipRect from the player position, each turn clears it to zero size, and a zero width
 * makes the plain game-area check apply instead. Start must run first, since it caches myTransform
 * and reads the dodge settings.
 */
using UnityEngine;
using SyderRetro;

using telvaTro.Events;

/// <summary>
/// Movement controller for in game enemies
/// </summary>
public class CPUMover : MonoBehaviour, IMover
{
    #region "Edge Bouncing"

    /// <summary>
    /// Supplies the attribute settings, the ship view whose horizontalDirection is flipped, and the
    /// wave with its shared flip rectangle and ship list.
    /// </summary>
    public FormationScript formation;
    /// <summary>
    /// Half-width of the player-centred turn rectangle; -1, the value read when the attribute is
    /// absent, turns that rectangle off.
    /// </summary>
    public float bounceDistance;
    /// <summary>
    /// Per-frame copy of the wave rectangle; a width of 0 marks it as unset.
    /// </summary>
    private Rect customFlipRect;
    private bool customFlipRectSet;


    /// <summary>
    /// Stored reference for the transform. Extracted from the base GameObject.
    /// </summary>
    public Transform myTransform;
    public CPUMover self;

    /// <summary>
    /// Set while a bounce that began at the left edge plays out, forcing direction 1;
    /// _bounceFromLeft is the mirror for the right edge.
    /// </summary>
    protected bool _bounceFromRight;
    protected bool _bounceFromLeft;


    protected float _checkTime;

    /// <summary>
    /// Countdown for a bounce: set to 0.8 or -0.8 and moved toward zero by deltaTime, so a bounce
    /// holds its direction for about 0.8 seconds, about 48 frames at 60 fps.
    /// </summary>
    protected float _edgeBounce = 1;

    #endregion


    /// <summary>
    /// Previous position the dodger uses to aim its rays; _lastPos below is a separate position
    /// kept by LateUpdate for SpeedVector.
    /// </summary>
    protected Vector3 _lastPosition;
    protected Vector3 _dodgeVector;
    protected Vector3 _deceleration;

    protected float _dodgeRayDistance = 10;
    /// <summary>
    /// Seconds between obstacle checks; 0 or less turns the dodger off and also leaves x and z
    /// unclamped in Update.
    /// </summary>
    protected float _dodgeCheckFrequency;
    protected float _dodgeRaySize = 5;
    protected float _dodgeDrag = 2;
    protected float _dodgeSpeed = 10;
    /// <summary>
    /// Tells LateUpdate to keep applying _dodgeVector until it is exactly zero.
    /// </summary>
    protected bool _dodgeFlag;

    /// <summary>
    /// Same role as _dodgeFlag, for the push stored by ExtraForce.
    /// </summary>
    protected bool _extraFlag;
    protected Vector3 _extraVector = Vector3.zero;

    protected Vector3 _lastPos;
    protected Vector3 _speedVector;

    public Vector2 SpeedVector
    {
        // Ground-plane movement of the last frame: the x and z of the world position change.
        get { return new Vector2(_speedVector.x, _speedVector.z); }
    }

    //These colors are only for debug purpose 

    private static Color red = new Color(1, 0, 0, 0.3f);
    private static Color green = new Color(0, 1, 0, 0.3f);

    public virtual void Start()
    {
        // Reads only attributes, not myTransform, which is assigned a few lines later.
        InitializeDodger();


        // -1 when the attribute is missing, which keeps UpdateCustomAreaFlip from building a
        // player-centred rectangle.
        bounceDistance = formation.attributes.GetFloat("CustomBounceDistance", -1);
        myTransform = transform;
        self = this;
    }

    public virtual void Update()
    {
        if (SyderRetroGame.current.paused)
            return;

        // Copied before UpdateCustomAreaFlip rewrites the wave rectangle, so the set flag and the
        // debug lines use the rectangle from the start of the frame, while
        // EdgeBounceDetectionCustom reads the fresh one.
        customFlipRect = formation.wave.customFlipRect;
        customFlipRectSet = customFlipRect.width != 0;


        // The running bounce resolves before a new edge check can start another, and dodging aims
        // from the position both leave.
        EdgeBounceUpdate();
        UpdateCustomAreaFlip();
        UpdateDodger();


        //prevent out of screen

        Rect area = LevelView.current.gameArea;

        //The newX position is clamped only if dodgecheck is on.

        float newX = _dodgeCheckFrequency <= 0 ? myTransform.position.x : Mathf.Clamp(myTransform.position.x, area.x, area.x + area.width);
        // Ships that are neither bosses nor faded out are pinned to the y = 0 plane every frame.
        float newY = formation.shipView.logic.shipDef.isBoss || formation.shipView.fadedOut ? myTransform.position.y : 0;
        // The area rectangle's y and height bound the world z axis.
        float newZ = _dodgeCheckFrequency <= 0 ? myTransform.position.z : Mathf.Clamp(myTransform.position.z, area.y, area.y + area.height);


        myTransform.position = new Vector3(newX, newY, newZ);
    }

      public void FireEventToParentWave(string message)
    {
        // Looks up the event service and writes the message against the wave's logic object.
        IEventManager events = ApplicationManager.Services.Get<IEventManager>();
        events.WriteEvent(this.formation.wave.logic, message);
    }

    /// <summary>
    /// When a player ship exists and bounceDistance is set, recentres the wave rectangle on the
    /// player each frame, then checks against it if set, or against the game area if not.
    /// </summary>
    protected void UpdateCustomAreaFlip()
    {
        //Every frame, moves the flip rect so it is centered around the player with a specified bounceDistance form customAttributes xml
        if (PlayerViewShip.current.shipGameObject != null && bounceDistance != -1)
        {
            Vector3 playerPos = PlayerViewShip.current.shipGameObject.transform.position;
            // Only the x span is checked; e.g. player x 50 and bounceDistance 20 give turns at x
            // 30 and x 70. The height of 400 spans z from -200 to 200.
            formation.wave.customFlipRect = new Rect(playerPos.x - bounceDistance, -200, bounceDistance * 2, 200 * 2);
        }

        if (customFlipRectSet)
        {
            if (SyderRetroGame.DEBUG)
            {
                Debug.DrawLine(
            new Vector3(customFlipRect.x, 0, -LevelView.current.gameArea.height),
            new Vector3(customFlipRect.x, 0, +LevelView.current.gameArea.height));

                Debug.DrawLine(
                new Vector3(customFlipRect.x + customFlipRect.width, 0, -LevelView.current.gameArea.height),
                new Vector3(customFlipRect.x + customFlipRect.width, 0, +LevelView.current.gameArea.height));
            }


            EdgeBounceDetectionCustom();
        }
        else
        {
            EdgeBounceDetection(LevelView.current.gameArea);
        }
    }

    //The next method is so that each inherits dynamically function GetStartOffset. Check moverFactory class for more details. 
    public virtual Vector3 GetStartOffset()
    {
        // The derived movers shown return a point at the level's right edge instead.
        return Vector3.zero;
    }


    //Some movers extend this class and CPU mover. This is the basic class behaviour
    protected void EdgeBounceDetection(Rect rect)
    {
        // A turn starts only while the ship is past the edge and still heading outward, so one
        // crossing fires it once rather than on every frame spent outside.
        if (myTransform.position.x < rect.x)
        {
            if (formation.shipView.horizontalDirection == -1)
            {
                formation.shipView.ChangeDirection(1);
                _edgeBounce = 0.8f;
                // A left-edge hit sets _bounceFromRight; EdgeBounceUpdate then holds direction 1
                // until the countdown ends.
                _bounceFromRight = true;
            }
        }

        if (myTransform.position.x > (rect.x + rect.width))
        {
            if (formation.shipView.horizontalDirection == 1)
            {
                formation.shipView.ChangeDirection(-1);
                _edgeBounce = -0.8f;
                _bounceFromLeft = true;
            }
        }
    }

    //For some Bosses. They are sort of dynamic so this functions actually is public. 
    public void BounceDirection()
    {
        // Starts the same 0.8-second bounce as an edge hit, away from the current direction; a
        // direction of 0 counts as rightward and turns left.
        if (formation.shipView.horizontalDirection < 0)
        {
            formation.shipView.ChangeDirection(1);
            _edgeBounce = 0.8f;
            _bounceFromRight = true;
        }
        else
        {
            formation.shipView.ChangeDirection(-1);
            _edgeBounce = -0.8f;
            _bounceFromLeft = true;
        }
    }



    //Bounce effect, nicely done.
    protected void EdgeBounceUpdate()
    {
        // Only one side is handled per frame; _bounceFromRight wins if both are set.
        if (_bounceFromRight)
        {
            //Soften the bounce at the edges
            if (_edgeBounce < 0)
            {
                _edgeBounce = 0;
                _bounceFromRight = false;
                // Derived movers get their turn callback when the bounce ends, not when it starts.
                onChangeDirection();
                // A zero-size rectangle makes later frames fall back to the game-area edges until
                // UpdateCustomAreaFlip sets a new one.
                formation.wave.customFlipRect = new Rect(0, 0, 0, 0);
            }
            else
            {
                _edgeBounce -= Time.deltaTime;
                // Reasserted every frame, so a direction change made elsewhere is overridden until
                // the countdown ends.
                formation.shipView.horizontalDirection = 1;
            }
        }
        else if (_bounceFromLeft)
        {
            //Soften the bounce at the edges
            if (_edgeBounce > 0)
            {
                _edgeBounce = 0;
                _bounceFromLeft = false;
                onChangeDirection();
                formation.wave.customFlipRect = new Rect(0, 0, 0, 0);
            }
            else
            {
                _edgeBounce += Time.deltaTime;
                formation.shipView.horizontalDirection = -1;
            }
        }
    }


    #region Flip rect stuff - what is it?

    /// <summary>
    /// Unlike the game-area check, a crossing here turns every ship in the wave at once, with no
    /// bounce countdown, and calls each one's onChangeDirection straight away.
    /// </summary>
    public void EdgeBounceDetectionCustom()
    {
        //we just act like the check is with 1 ship only
        Rect flipRect = formation.wave.customFlipRect;

        if (myTransform.position.x < flipRect.x)
        {
            if (formation.shipView.horizontalDirection == -1)
            {
                foreach (GenericViewShip view in formation.wave.shipViews)
                {
                    view.ChangeDirection(1);
                    // Expects a FormationScript on each wave ship's GameObject.
                    view.shipGameObject.GetComponent<FormationScript>().mover.onChangeDirection();
                }
                formation.wave.customFlipRect = new Rect(0, 0, 0, 0);
            }
        }

        if (myTransform.position.x > (flipRect.x + flipRect.width))
        {
            if (formation.shipView.horizontalDirection == 1)
            {
                foreach (GenericViewShip view in formation.wave.shipViews)
                {
                    view.ChangeDirection(-1);
                    view.shipGameObject.GetComponent<FormationScript>().mover.onChangeDirection();
                }
                formation.wave.customFlipRect = new Rect(0, 0, 0, 0);
            }
        }
    }

    #endregion


    /// <summary>
    /// Hook for derived movers, called when a bounce ends or a wave-wide turn happens; empty here.
    /// </summary>
    public virtual void onChangeDirection()
    { }


    #region "Dodger"


    /// <summary>
    /// Obtains the initial values from the xml. Places defaulters if the value is not present. 
    /// </summary>
    protected void InitializeDodger()
    {
        // The default of 0 leaves dodging off unless the attribute sets it.
        _dodgeCheckFrequency = formation.attributes.GetFloat("DodgeCheckFrequency", 0);
        _dodgeRayDistance = formation.attributes.GetFloat("DodgeRayDistance", 10);
        _dodgeRaySize = formation.attributes.GetFloat("DodgeRaySize", 2);
        _dodgeDrag = formation.attributes.GetFloat("DodgeDrag", 2);
        _dodgeSpeed = formation.attributes.GetFloat("DodgeForce", 10);
    }

    protected void UpdateDodger()
    {
        //Allways. Let the boss 6 go through anything.
        Vector3 pos = myTransform.position;
        // Runs even with dodging off: a ship beyond z 60 eases back by a deltaTime share of the
        // gap each frame, e.g. from z 80 at 60 fps it moves about 0.33.
        if (pos.z > 60)
        {
            myTransform.position = Vector3.Lerp(pos, new Vector3(pos.x, pos.y, 60), Time.deltaTime);
        }

        if (_dodgeCheckFrequency <= 0) return;

        // The dodge push decays at the DodgeDrag rate; the stop push decays at a fixed rate of
        // 0.5.
        _dodgeVector = Vector3.Lerp(_dodgeVector, Vector3.zero, _dodgeDrag * Time.deltaTime);

        _deceleration = Vector3.Lerp(_deceleration, Vector3.zero, 0.5f * Time.deltaTime);

        //This is the rayvector, we cast in the direction we are moving.

        Vector3 rayVector = ((myTransform.position - _lastPosition).normalized) * _dodgeRayDistance;

        _lastPosition = myTransform.position;

        _checkTime += Time.deltaTime;

        // _checkTime only grows in this method, so after the first interval the test runs on every
        // frame whose dodge push has faded below 0.8.
        if (_checkTime > _dodgeCheckFrequency && _dodgeVector.magnitude < 0.8f)
        {
            float zOffset = 0;

            // CheckRay returns the nearest hit distance, or 1000 when none of its rays hit.
            if (CheckRay(rayVector, zOffset) < _dodgeRayDistance)
            {
                //ok, we have an obstacle, then lets see what is the best direction to go

                for (int k = 0; k < 25; k++)
                {
                    // Offsets alternate sides and widen: k = 0, 1, 2, 3, 4 give 0, -1, 1, -2, 2,
                    // reaching ±12 by k = 24, so target z runs from 0 to ±2400 after the ×200
                    // below.
                    zOffset += (((k % 2) * 2) - 1) * k * -1;

                    float targetZ = zOffset * 200;
                    float dist = CheckRay(rayVector, targetZ);

                    // The first free direction wins, so narrower sidesteps are preferred, with the
                    // negative side tried first at each width.
                    if (dist > _dodgeRayDistance)
                    {
                        Vector3 tarVec = new Vector3(rayVector.x * _dodgeRayDistance, 0, targetZ);
                        // Steps back slightly in x and sideways toward the free side, scaled by
                        // deltaTime; the flag makes LateUpdate apply it.
                        _dodgeVector = new Vector3(-rayVector.x / 10, 0, tarVec.normalized.z * 5) * Time.deltaTime;
                        _dodgeFlag = true;
                        return;
                    }
                }

                //we are here when we have an obstace forward and any direction aside, then lets try a stop

                _deceleration.x -= 0.1f * formation.shipView.horizontalDirection * Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Casts five parallel rays, k from -2 to 2, spaced DodgeRaySize apart, along a vector whose x
    /// is moveVector.x times the ray distance and whose z is zOffset.
    /// </summary>
    protected float CheckRay(Vector3 moveVector, float zOffset)
    {
        float dist = 1000;
        float distMin = dist;
        int from = -2, to = 3;

        // moveVector already carries the ray distance, so x is scaled by it again; e.g. ray
        // distance 10 and rightward travel give xplus 100.
        float xplus = moveVector.x * _dodgeRayDistance;

        Vector3 tarVec = new Vector3(xplus, 0, zOffset);
        Vector2 tar2D = new Vector2(xplus, zOffset).normalized;

        //This offset is because the shipView.horizontal is not a [1,0], is a [1,1]
        float offRad = Vector2.Angle(Vector3.right * formation.shipView.horizontalDirection, tar2D) * Mathf.Deg2Rad;

        // The ray origins spread along a line tilted by this angle; Mathf.Sign of a zero zOffset
        // is 1, so the straight-ahead case uses the positive side.
        float cosOff = Mathf.Cos(offRad);
        float sinOff = Mathf.Sin(offRad);

        for (int k = from; k < to; k++)
        {
            float offset = k * _dodgeRaySize + (offRad * 2);

            Vector3 origin = myTransform.position + new Vector3(sinOff * offset * Mathf.Sign(zOffset), 0, cosOff * offset);


            if (SyderRetroGame.DEBUG)
                Debug.DrawRay(origin, tarVec, red);

            Ray ray = new Ray(origin, tarVec);
            RaycastHit hit;


            // The ray length is the whole target vector, so a hit can lie beyond
            // _dodgeRayDistance.
            if (Physics.Raycast(ray, out hit, tarVec.magnitude))
            {
                distMin = hit.distance;
                dist = Mathf.Min(dist, distMin);
            }
        }

        if (dist > _dodgeRayDistance)
        {
            if (SyderRetroGame.DEBUG)
                Debug.DrawRay(myTransform.position, tarVec.normalized * _dodgeRayDistance, green);
        }


        return dist;
    }

    #endregion

    #region "Extra forces"
    public void LateUpdate()
    {
        if (SyderRetroGame.current.paused)
            return;

        // Runs after every Update, so these offsets add to whatever the mover's own motion did
        // this frame.
        Vector3 startPos = myTransform.position;
        Vector3 newPos = startPos;


        Vector3 zero = Vector3.zero;

        if (_dodgeFlag)
        {
            // The flag drops only on an exact zero, and the current vector is still added on that
            // frame.
            if (_dodgeVector == zero)
            {
                _dodgeFlag = false;
            }
            // The sideways part counts double, and the stop push is added only while a dodge is
            // active.
            newPos += new Vector3(_dodgeVector.x, 0, _dodgeVector.z * 2) + _deceleration;
        }

        if (_extraFlag)
        {
            if (_extraVector == zero)
            {
                _extraFlag = false;
            }
            newPos += _extraVector;
            // Decays by a deltaTime fraction per frame, about 1.7% at 60 fps.
            _extraVector = Vector3.Lerp(_extraVector, zero, Time.deltaTime);
        }


        // Measured from the previous LateUpdate's position, so it includes the mover's own motion
        // as well as these offsets.
        _speedVector = newPos - _lastPos;


        // Skips the transform write when nothing was added.
        if (newPos != startPos)
        {
            myTransform.position = newPos;
        }
        _lastPos = newPos;
    }

    //This is called from the collider script.

    public virtual void ExtraForce(Vector3 extraForce)
    {
        //Asteroids cannot be moved in any way

        if (formation.shipView.logic.attributes.GetAttribute("Mass").floatValue > 1000) return;

        //This limits how much force can be applyed to the movement.
        extraForce = Vector3.ClampMagnitude(extraForce, 1);

        // Replaces, rather than adds to, any push still decaying.
        _extraVector = extraForce;
        _extraFlag = true;
    }

    #endregion
}
