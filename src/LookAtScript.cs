/*
 * Turns the ship's GameObject toward a target for a fixed time, then writes an end event and
 * removes itself. Start gets the event manager and fills in a default event source and name. Each
 * unpaused frame, Update adds to the elapsed time, looks up the target by name until it is found,
 * and eases the rotation toward it. Once the time passes duration, DispatchEnd_AndDestroy writes
 * the event and destroys only this component.
 */
using UnityEngine;
using System;
using SyderRetro;
using telvaTro.Events;

public class LookAtScript : ShipScript
{
    const string DEFAULT_END_EVENT_NAME = "LOOKAT_ENDED";
    public string target_gameObjectName = string.Empty;
    public GameObject target_gameObject;
    public float rotationSpeed = 1f;
    public float duration = 1f;
    /// <summary>
    /// Defaults to shipView.logic in Start, so shipView must be assigned before Start runs.
    /// </summary>
    public object end_event_source;
    public string end_event_name;
    private IEventManager _eventManager;
    protected float _time;

    public override void Start()
    {
        this._eventManager = ApplicationManager.Services.Get<IEventManager>();

        // Event to fire when is done
        if (this.end_event_source == null)
        {
            this.end_event_source = this.shipView.logic;
        }
        if (string.IsNullOrEmpty(this.end_event_name))
        {
            this.end_event_name = DEFAULT_END_EVENT_NAME;
        }
    }

    public override void Update()
    {
        if (SyderRetroGame.current.paused)
            return;

        // Time counts from the first unpaused frame, including frames spent searching for the
        // target.
        this._time += Time.deltaTime;

        // try to find target every frame
        if (this.target_gameObject == null)
        {
            // The frame that finds the target still returns before rotating. If the name never
            // resolves, the end check below is never reached and no end event is written.
            this.target_gameObject = GameObject.Find(this.target_gameObjectName);
            return;
        }

        // actual position:
        Quaternion targetRotation = Quaternion.LookRotation(this.target_gameObject.transform.position - this.transform.position);

        // Smoothly rotate towards the target point.
        this.gameObject.transform.rotation = Quaternion.Lerp(this.gameObject.transform.rotation, targetRotation, this.rotationSpeed * Time.deltaTime);

        // chequear duracion
        if (this._time > this.duration)
        {
            // The rotation uses Lerp with t = rotationSpeed × deltaTime. For example, 1 × 0.02
            // covers 2% of the remaining angle per frame, so the ship closes in gradually rather
            // than at a fixed angular speed.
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
