/*
 * Fires and drops bombs from the player ship according to input and the auto-fire options, and
 * after a pause holds fire until the OK key is pressed. Start fetches the input service. Update
 * acts only while unpaused and _downed is true, choosing one of three fire modes and calling Bomb
 * on every frame the bomb button is held.
 */
using UnityEngine;
using SyderRetro;
using telvaTro.Accessibiliy;

public class UserShipShooter : ShipScript
{
    protected ISyderInputManager _input;
    // util para activar y desactivar disparo Cadencia
    // Disparar (X)
    protected bool _fireFlag;
    protected Vector3 _lastMoveVector = Vector3.zero;
    protected Vector3 _lastMoveDirection = Vector3.one;
    /// <summary>
    /// Starts true so firing works before any pause. A pause clears it, and the OK press that sets
    /// it again is consumed without firing.
    /// </summary>
    protected bool _downed = true;

    public override void Start()
    {
        base.Start();
        this._input = ApplicationManager.Services.Get<ISyderInputManager>();
    }

    /// <summary>
    /// Se llama una vez por Fotograma
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (SyderRetroGame.current.paused) 
        {
            _downed = false;
            return;
        }

        if (!_downed && AccessibilityManager.currentKeyb.OnOk())
        {
            _downed = true;
            return;
        }
        if (_downed)
        {
            // si fire en cadencia, o cadencia de deteccion de estado del boton de disparo
            SyderRetroDef config = SyderRetroDef.Self;
            // In this mode Fire is called every unpaused frame, whatever the button state.
            if (config.Config.Options.AutoFireAlways.Value)
            {
                this.shipView.Fire();
            }
            else if (config.Config.Options.AutoFireOnKeyPressed.Value)
            {
                // Fires on every frame the button is held. _fireFlag is set, so switching to the
                // single-shot mode mid-hold waits for a release.
                if (this._input.FireButtonPressed)
                {
                    this.shipView.Fire();
                }
                this._fireFlag = true;
            }
            else if (this._input.FireButtonPressed)
            {
                // Single-shot mode: one Fire per press, re-armed only on a frame with the button
                // up.
                if (!this._fireFlag)
                {
                    this.shipView.Fire();
                    this._fireFlag = true;
                }
            }
            else
            {
                this._fireFlag = false;
            }

            if (this._input.BombButtonPressed)
                this.shipView.Bomb();
        }
    }
}
