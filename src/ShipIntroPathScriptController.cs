/*
 * Waits in FixedUpdate until the player's ship exists, then runs once: it places itself and the
 * main camera near the ship, marks the camera as fading, and eases the camera along this object's
 * PathScript while it looks at the ship.
 */
using UnityEngine;
using SyderRetro;

public class ShipIntroPathScriptController : MonoBehaviour 
{
    private Transform black;
    public Camera cam;
    private bool idle = true;
    TalriNoPanel evp ;
    public Transform player;
    bool fatto ;
    PathScript pScript;
    public bool debug;

	void Start () 
    {
        pScript = this.GetComponent<PathScript>();
        fatto = false;
        
        idle = true;
        if (debug)
            Debug.Log("INTROCAMERASHIP ISTANZIATO");
        
	}

    void FixedUpdate()
    {
        // fatto keeps the setup to a single run, even while the easing is still going.
        if (fatto)
            return;
        if( PlayerViewShip.current == null || PlayerViewShip.current.shipGameObject == null )
            return;

        if (debug)
            Debug.Log("SI VA!");
        player = PlayerViewShip.current.shipGameObject.transform;
        this.transform.position = player.position;
        cam = Camera.main;
        cam.transform.eulerAngles = new Vector3(-66,-1080,0);
        cam.transform.position = player.transform.position + new Vector3(-7.2f,-59f,-24f);


        // While the fading flag is set, GameCameraView holds a reference to this controller.
        SyderRetro.GameCameraView.cameraFading = true;
        GameCameraView.spsc = this;

        if (debug)
            Debug.Log("VIA ALL'EASING x CAMERA FADE");

        if (debug)
            Debug.Log(player.position);
        
        // start easing to view
        Easing.easePath(cam.transform, pScript, "CAMERASHIPINTRO").
            lookAt(player,new Vector3(0f,1f,0f)).setOnEasingComplete(() => { 
            // When the easing completes, the fading flag is cleared and this object destroys
            // itself and its components.
            SyderRetro.GameCameraView.cameraFading = false;

            if (debug)
                Debug.Log("DESTROY DEL CAMERASHIPINTRO");
    
            Destroy(this.gameObject);
            Destroy(this.transform);
            Destroy(this); });
        fatto = true;
    }
}
