/*
 * Base component for ship behaviours. It holds the ship view they act on and forwards Unity's
 * OnDisable to a virtual Destroy hook, so subclasses can release subscriptions when disabled or
 * destroyed.
 */
using UnityEngine;
using SyderRetro;

public class ShipScript : MonoBehaviour
{
    protected GenericViewShip _shipView;

    public GenericViewShip shipView
    {
        get { return _shipView; }
        set { _shipView = value; }
    }

    public virtual void Start()
    {
        
    }
    // Update is called once per frame
    public virtual void Update()
    {
        
    }

    public virtual void FixedUpdate()
    {
    }
    public virtual void OnDisable()
    {
        this.Destroy();
    }
    public virtual void Destroy()
    {
    }
}
