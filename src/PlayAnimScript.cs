/*
 * Plays a named clip on the GameObject's legacy Animation component, then writes an end event and
 * removes this component once the clip stops playing. Start fills in the default event source and
 * name before starting the clip.
 */
using UnityEngine;
using System;
using SyderRetro;
using telvaTro.Events;

public class PlayAnimScript : ShipScript
{
    const string DEFAULT_END_EVENT_NAME = "ANIMATION_ENDED";
    public string animationName;
    public object end_event_source;
    public string end_event_name;
    private IEventManager _eventManager;

    public override void Start()
    {
        this._eventManager = ApplicationManager.Services.Get<IEventManager>();

        if (this.end_event_source == null)
        {
            this.end_event_source = this.shipView.logic;
        }
        if (string.IsNullOrEmpty(this.end_event_name))
        {
            this.end_event_name = DEFAULT_END_EVENT_NAME;
        }

        animation.Play(animationName);
    }

    public override void Update()
    {
        if (SyderRetroGame.current.paused)
            return;

        // Paused frames skip this check, so the end event is written on the first unpaused frame
        // after playback stops.
        if (!animation.isPlaying)
        {
            this.DispatchEnd_AndDestroy();
        }
    }

    protected void DispatchEnd_AndDestroy()
    {
        // Event fire
        this._eventManager.WriteEvent(end_event_source, this.end_event_name);
        
        // Destroy Script
        UnityEngine.Object.Destroy(this);
    }


}
