/*
 * Makes a computer-controlled ship fire on every unpaused frame that its Check allows. Each Update
 * first looks for the CPUMover on the same object until one is found, and that lookup may set a
 * random shooter delay from the formation attributes. It then runs the base ship update, returns
 * if the game is paused, projects the ship to screen space, records when it first falls inside the
 * view rectangle, and finally calls Check and Fire.
 */
using UnityEngine;
using SyderRetro;

public class CPUShooter : ShipScript {
	
	protected static Rect _enemyBulletFireArea = new Rect(-Screen.width/2f, -Screen.height/2f, Screen.width*2, Screen.height*2);
	protected float _alternator = 0;
	protected bool _enteredInScreen = false;
	protected CPUMover _myMover = null;
	protected Vector3 _lastMoveVector = Vector3.zero;
	protected Vector3 _lastMoveDirection = Vector3.one;
	
	// Use this for initialization
	public override void Start () {
		base.Start ();
	}
	
	protected void GetMyMover () {
		if(gameObject == null){
			return;
		}
		_myMover = gameObject.GetComponent<CPUMover>();
		if(_myMover != null){
			// ShooterRandomDelay defaults to 0. A positive value N is replaced by a random delay
			// between 0 and N, so 2 might become 1.3, and that value goes to the view's
			// shooterDelay.
			_alternator = _myMover.formation.attributes.GetFloat("ShooterRandomDelay", 0);
			if(_alternator > 0){
				_alternator = Random.Range(0, _alternator);
				shipView.shooterDelay = _alternator;
			}
		}
	}
	
	// Update is called once per frame
	public override void Update () {
		if(_myMover == null){
			GetMyMover();
		}
		base.Update();
		if(SyderRetroGame.current.paused){
			return;
		}

		Vector3 pos2D = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// The screen x and the projected point's z depth are paired into the 2D position that is
		// tested against the screen rectangle and passed to Check.
		Vector2 pos2D2 = new Vector2(pos2D.x, pos2D.z);

		if( SyderRetroGame.current.view.screenRect.Contains(pos2D2) ){
			_enteredInScreen = true;
		}
		
		if( !Check(pos2D2) ){
			return;
		}
	
		shipView.Fire();
	}
	
	protected virtual bool Check (Vector2 pos2D2) {
		return true;
	}
	
}
