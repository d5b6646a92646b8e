/*
 * Turns the owning object toward a fixed rotation built from three parsed Euler strings, then
 * announces the end and removes itself. Start parses the target, defaults the event source to the
 * ship's logic and defaults the event name to ROTATETO_ENDED. Update eases the rotation on each
 * unpaused frame. Once elapsed time exceeds duration plus one second, it writes the end event and
 * destroys the component.
 */
using UnityEngine;
using SyderRetro;
using telvaTro.Events;

public class RotateToScript : ShipScript
{
    private const string DEFAULT_END_EVENT_NAME = "ROTATETO_ENDED";

    public string pitchString;
    public string yawString;
    public string rollString;

    public object end_event_source;
    public string end_event_name;

    private Quaternion _targetRotation;

    private IEventManager _eventManager;

    protected float _time;
    public float duration = 1f;

    public override void Start()
    {
        _eventManager = ApplicationManager.Services.Get<IEventManager>();
        _targetRotation = Quaternion.Euler(float.Parse(pitchString), float.Parse(yawString), float.Parse(rollString));

        if (end_event_source==null && shipView!=null )
        {
            end_event_source = shipView.logic;
        }

        if (string.IsNullOrEmpty(end_event_name))
        {
            end_event_name = DEFAULT_END_EVENT_NAME;
        }
    }

    public override void Update()
    {
        if (SyderRetroGame.current.paused)
        {
            return;
        }
        _time+=Time.deltaTime;
        gameObject.transform.rotation = Quaternion.Lerp( gameObject.transform.rotation, _targetRotation, _time/duration * Time.deltaTime );

        // With duration 1, the event fires on the first frame after 2 seconds.
        if (_time>( duration+1f ))
        {
            DispatchEnd_AndDestroy();
        }
    }
    protected void DispatchEnd_AndDestroy()
    {
        _eventManager.WriteEvent( end_event_source,end_event_name );
        Destroy(this);
    }
}
