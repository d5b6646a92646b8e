/*
 * Each frame, tracks whether the player ship and the main camera are inside the attached chunk,
 * and turns each crossing into a named event on the event manager. For each subject a rel state of
 * 0 means outside and 1 means inside, and events fire only when that state changes. The one-time
 * enter and exit events are guarded by flags that are never reset here, so each fires at most once
 * per instance. The player's ALWAYS events fire on every crossing. Start must run first so that
 * the event manager is available.
 */
using UnityEngine;
using SyderRetro;
using telvaTro.Events;

public class ChunkColliderScript : MonoBehaviour {

	public ChunkView chunkView;

	//EVENTS:
	//When player enter, the player collider componnent of chunk sends this type of event:
	// ENTER_IN_CHUNK_OddityMiniTemple  <--HAPPEN ONCE till exit
	// ENTER_IN_CHUNK_ALWAYS_OddityMiniTemple <--HAPPEN always enter chunk
	// EXIT_FROM_CHUNK_OddityMiniTemple <--HAPPEN ONCE till enter
	// EXIT_IN_CHUNK_ALWAYS_OddityMiniTemple <--HAPPEN always exit chunk
	protected IEventManager _eventManager = null;
	
	protected bool _playerAlreadyEnter = false;
	protected bool _playerAlreadyExit = false;
	protected int _playerAndChunkRelState = 0;
	
	protected bool _cameraAlreadyEnter = false;
	protected bool _cameraAlreadyExit = false;
	protected int _cameraAndChunkRelState = 0;
	
	// Use this for initialization
	void Start () {
		_eventManager = ApplicationManager.Services.Get<IEventManager>();
	}
	
	// Update is called once per frame
	void Update () {
		PlayerCheckUpdate();
		CameraCheckUpdate();
	}
	
	/// <summary>
	/// Shared by all chunks. It is set only on a frame after entry, while the state is already 1,
	/// so it holds whichever chunk last saw the player inside.
	/// </summary>
	public static ChunkView CurrentPlayerChunk = null;
	/// <summary>
	/// Returns without touching any state while there is no current player ship or its object is
	/// gone.
	/// </summary>
	public void PlayerCheckUpdate () {
		if(PlayerViewShip.current == null){
			return;
		}
		if(PlayerViewShip.current.shipGameObject == null){
			return;
		}
		Vector3 playerPos = PlayerViewShip.current.shipGameObject.transform.position;
		if( chunkView.IsInside( playerPos )){
			switch(_playerAndChunkRelState){
			case 1://Exclusive
				CurrentPlayerChunk = chunkView;
				break;
			case 0:
				if(!_playerAlreadyEnter){
					_eventManager.WriteEvent( "THE_PLAYER_SHIP", "ENTER_IN_CHUNK_"+chunkView.Def.ID );
				}
				_playerAlreadyEnter = true;
				_eventManager.WriteEventRemovingOther( "THE_PLAYER_SHIP", "ENTER_IN_CHUNK_ALWAYS_"+chunkView.Def.ID, "ENTER_IN_CHUNK_ALWAYS_" );
				_playerAndChunkRelState = 1;//exclusive
				break;
			}
			 
		} else {
			if(_playerAndChunkRelState == 1){
				if(!_playerAlreadyExit){
					_eventManager.WriteEvent( "THE_PLAYER_SHIP", "EXIT_FROM_CHUNK_"+chunkView.Def.ID );
				}
				_playerAlreadyExit = true;
				_eventManager.WriteEventRemovingOther( "THE_PLAYER_SHIP", "EXIT_IN_CHUNK_ALWAYS_"+chunkView.Def.ID, "EXIT_IN_CHUNK_ALWAYS_" );
				_playerAndChunkRelState = 0;//nonexclusive
			}
		}
	}
	
	/// <summary>
	/// Uses the same enter and exit state machine as the player check, but for Camera.main. It has
	/// no ALWAYS events and does not update CurrentPlayerChunk.
	/// </summary>
	public void CameraCheckUpdate () {
		Vector3 pos = Camera.main.transform.position;
		if( chunkView.IsInside( pos )){
			switch(_cameraAndChunkRelState){
			case 0://nonexclusive
				if(!_cameraAlreadyEnter){
					_eventManager.WriteEvent(
						"THE_CAMERA", 
						"ENTER_IN_CHUNK_"+chunkView.Def.ID );
				}
				_cameraAlreadyEnter = true;
				_cameraAndChunkRelState = 1;//exclusive
				break;
			}
			 
		} else {
			if(_cameraAndChunkRelState == 1){
				if(!_cameraAlreadyExit){
					_eventManager.WriteEvent(
						"THE_CAMERA", 
						"EXIT_FROM_CHUNK_"+chunkView.Def.ID );
				}
				_cameraAlreadyExit = true;
				_cameraAndChunkRelState = 0;//nonexclusive
			}
		}
	}
}
