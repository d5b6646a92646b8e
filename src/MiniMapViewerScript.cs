/*
 * Places a marker for one ship on the HUD minimap and, while that ship is the current target,
 * draws an arrow at the screen edge or a callout beside it. Start must run first, because
 * FixedUpdate uses the scale factors Start computes. Each FixedUpdate maps the ship's world x and
 * z into minimap pixels and tests it against the level's game area. It then builds the marker with
 * SetupIcon, moves it with DrawIcon, or removes it with DestroyIcon. Untargeted red dots go
 * through a particle minimap shared by all instances instead of a GUI image. Pings are separate
 * panels that a looping easing animates, and DestroyIcon removes them along with everything else.
 */
using UnityEngine;

using System;
using SyderRetro;

public class MiniMapViewerScript : ShipScript
{
	/// <summary>
	/// Random number set in Start and appended to the arrow and callout GUI names; the integer
	/// Random.Range excludes its upper bound, so the value always has nine digits.
	/// </summary>
	protected int tempObjId ;
	/// <summary>
	/// Shared by every instance; it is fetched again from HUDMiniMap.miniPart in DrawIcon until it
	/// is found.
	/// </summary>
	protected static particle_minimap particleMM;
	public bool						isBoss;
	public int myInstance;
	TalriNoImage icon;

	bool initialized;
	bool isParticle;
	bool MMfound = false;

	TalriNoPanel ping;
	TalriNoImage targetImage;
	TalriNoImage onScreenTarget;
	TalriNoLabel onScreenTargetLabel;
	string _guiName;
	string _guiNamePing;
	string _guiNameTarget;
	string _guiNameTargetOS;
	string _guiNameTargetOSLabel;
	protected bool _destroyed = false;

	public bool visible = true;//falso es que esta fuera del radar

	protected float parentBorder 					= 32.0f;
	protected float parentWconsideringBorder;
	protected float parentHconsideringBorder;

	public Transform myTransform;

	Vector3 oldPos3D ;
	float xProp;
	float yProp;
	Vector3 pos3D;
	Vector3 	posV;
	Vector3 transformedPos;
	int pixelX;
	int pixelY;
	int frames;

	public Vector2[] v = new Vector2[4];

	Vector3 _pingScale = Vector3.one;

	int pingMaxSize = 48;

	bool _lastIsTarget = false;

	Easing easeTargetHud;

	string[] targetNames;
	int nameIndex;
	int myRegistration;

	/// <summary>
	/// Static counter shared by all markers: SetupIcon and SetUpPing each take its current value
	/// for a GUI name and then increment it.
	/// </summary>
	protected static int _instanceCounter = 0;

	public override void Start () {
	
		base.Start ();	
		tempObjId = UnityEngine.Random.Range(100000000,999999999);
		isBoss = shipView.logic.shipDef.isBoss;
		// The usable area leaves a 32-pixel border on each side, and xProp and yProp scale level
		// units into it. For example, a minimap 200 wide leaves 136 pixels, and over a game area
		// 68 wide xProp is 2.
		parentWconsideringBorder = HUDMiniMap.w - parentBorder * 2.0f;
		parentHconsideringBorder = HUDMiniMap.h - parentBorder * 2.0f;
		myTransform = gameObject.transform;
		particleMM = HUDMiniMap.miniPart;
		xProp = parentWconsideringBorder / LevelView.current.gameArea.width;
		yProp = parentHconsideringBorder / LevelView.current.gameArea.height;
	}

	public override void Update() {
		
	drawTargetHud();

	
}


	public override void FixedUpdate () {
		
		if (InGameHUD.current == null || (shipView != null && shipView.logic != null && shipView.logic.shipDef.ignore)) {
			return;
		}

		base.Update();

		oldPos3D = pos3D ;
		pos3D = myTransform.position;

		posV = new Vector3(pos3D.x, pos3D.z, 0);

		// With xProp 2, a ship at x 10 gets pixelX 32 + 20 = 52.
		transformedPos = pos3D;
		//pixel pos from the MiniMap parent => position Minus parent borders
		pixelX = (int) parentBorder + (int) (transformedPos.x * xProp);

		// Level z 0 sits at the middle of the usable height, and z is negated so that larger z
		// moves up. With usable height 136, yProp 2 and z 5, this gives 68 + 32 - 10 - 3 = 87.
		pixelY = (int) parentHconsideringBorder / 2 + (int) parentBorder + (int) ((-1.0f * transformedPos.z) * yProp) - 3;
		visible = true;

		// cheap workaround to destroy on recycle the ME
		if ( shipView == null || shipView.logic == null ) visible = false;

		// x and z are tested as a 2D point, with z in the y slot.
		if ( !LevelView.current.gameArea.Contains( posV ) ) {
			visible = false;
		}

		if (visible) {

			// A change in target state tears down every marker part, so SetupIcon runs again and
			// picks the small or big texture.
			if( this._lastIsTarget != this._shipView.logic.isTarget ) {
				
				this.DestroyIcon();

				this._lastIsTarget = this._shipView.logic.isTarget;

			}

			if (!initialized) {
				SetupIcon();
			}

			DrawIcon();

			if (shipView.logic.pinging) {
				SetUpPing(HUDMiniMap.frame.x + pixelX, HUDMiniMap.frame.y + pixelY);	
			}
			else{
				DestroyPing();
			}

		} else {

			// The player's own marker survives leaving the game area; other ships lose theirs
			// until they are visible again.
			if ( !( this._shipView is PlayerViewShip ) ) {
				
				this.DestroyIcon();

			}

		}

	}

	/// <summary>
	/// The default is red, then blue for the player, then green for friendlies, and "_small"
	/// becomes "_big" for the target. Only an untargeted red dot keeps "minimap_reddot_small", and
	/// it uses the particle minimap, leaving icon null, so initialized alone stops repeated setup.
	/// </summary>
	protected void SetupIcon() {

		if (this.icon == null) {
			
			initialized = true;
			_guiName = "miniItem.minimapitem" + _instanceCounter;
			myInstance = _instanceCounter;

			string texture = "minimap_reddot_small";

			if (this._shipView is PlayerViewShip) {
				texture = "minimap_bluedot_small";
			}

			if (this._shipView is FriendlyViewShip) {
				texture = "minimap_greendot_small";
			}

			if (this._shipView.logic.isTarget) {
				texture = texture.Replace("_small", "_big");
			}

			if (texture == "minimap_reddot_small") {
				isParticle = true;
			}

			if (!isParticle) {
				
				Texture2D _curTexture = ResourcesManager.Self.LoadGUITexture(texture);
				this.icon = TalriNoImage.create(_guiName, _curTexture, HUDMiniMap.frame.x, HUDMiniMap.frame.y, _curTexture.width, _curTexture.height);
				this.icon.zorder = HUDMiniMap.frame.zorder + 1;

			}

			_instanceCounter++;

		}

	}

	/// <summary>
	/// Particle markers keep trying to register until the particle minimap exists, then pass the
	/// world position rather than the pixel position each step; a negative registration is skipped.
	/// Image markers are centered on the pixel position inside the minimap frame.
	/// </summary>
	protected void DrawIcon() {

		if (!initialized)
			return;

		if (isParticle) {

			if (!this.MMfound) {
				
				MiniMapViewerScript.particleMM = HUDMiniMap.miniPart;

				if (MiniMapViewerScript.particleMM != null) {
					
					this.MMfound = true;
					this.myRegistration = MiniMapViewerScript.particleMM.registerMe(this.myInstance);

				}

			} else {

				if ( this.myRegistration >= 0 ) {
					
					MiniMapViewerScript.particleMM.moveMe(this.myRegistration, transformedPos);

				}

			}

		} else {

			if(this.icon != null)
			{
				this.icon.x = HUDMiniMap.frame.x + pixelX - this.icon.w /2;
				this.icon.y = HUDMiniMap.frame.y + pixelY - this.icon.h /2;
			}

		}

	}

	/// <summary>
	/// Runs from Update each frame, and only for the current target. When the ship comes back on
	/// screen the arrow is not destroyed; it is hidden with zero alpha.
	/// </summary>
	private void drawTargetHud() { //dibuja el icono en pantalla cuando esta apuntando a un objetivo

		int size = 32;
		int halfSize = size/2;

		if (this.shipView.logic.isTarget) {//si es el objetivo al que apuntamos hacemos el dibujo






			if (!this.shipView.IsOnScreen()) {//si esta fuera de pantalla

				// Screen y is flipped against Screen.height and clamped. With height 720 and
				// pos2D.y 800, posY is 720 - 720 - 16 = -16, which the test below rejects.
				int posY = Screen.height - Mathf.RoundToInt(Mathf.Clamp(shipView.pos2D.y, 0, Screen.height)) - halfSize;

				int posX = Mathf.RoundToInt(Mathf.Clamp( shipView.pos2D.x, 0, Screen.width));

				//chapuza =>saca los iconos del borde superior e inferior de la pantalla
				if (posY >= (Screen.height - halfSize) || posY <= halfSize)//el centro del icono esta a mitad de la pantalla
					return;


				if (this.targetImage == null) {//creamos el icono
					
					_guiNameTarget = "miniItem.minimaptarget" + tempObjId;

					string tex = "fw_arrow";

					// The first frame only creates the arrow at the clamped spot; placement,
					// mirroring and color start on the next frame.
					this.targetImage = TalriNoImage.create(_guiNameTarget, ResourcesManager.Self.LoadGUITexture(tex), posX, posY, size, size);
						
				} else {//actualizamos el icono

					// More than 10 pixels from the left edge, the arrow sits one width left of
					// posX. At 10 or less it sits at x 32 with negative width, mirrored; a ship
					// past the left edge has posX 0, which gives x 32 and width -32.
					if(posX > 10)
					{
						posX = posX - size;
						targetImage.w = size;
					}


					if(posX <= 10)
					{
						posX = size;
						targetImage.w = -size;
					}

					targetImage.x = posX;

					// Bobs the arrow sideways by up to 120 times |sin(width)| pixels. Because
					// width is 32 or -32, the sine changes sign with the mirroring, so the bob
					// pulls in opposite directions on each side.
					targetImage.x -= (int) (Mathf.Sin(targetImage.w)*Mathf.Abs(Mathf.Cos(Time.time*5.0f)*120.0f));

					targetImage.y = posY;

					if (this._shipView is FriendlyViewShip) {
						targetImage.setColor(new Color32(0x99,0xFF,0x00,0xFF));						
					} else {
						targetImage.setColor(new Color32(0xFF,0x00,0x00,0xFF));						
					}
					
				}
			} else {//si esta dentro de la pantalla

				if (this.targetImage != null) {

					if (this._shipView is FriendlyViewShip) {
						targetImage.setColor(new Color32(0x99,0xFF,0x00,0x00));						
					} else {
						targetImage.setColor(new Color(255, 0, 0, 0));						
					}

				}

				if (this.onScreenTarget == null) {//creamos el icono
					
				// The callout and its label are created once and afterwards only moved; the label
				// is attached to the callout at offset 16, 32.
				_guiNameTargetOS = "miniItem.minimaptarget_onscreen" + tempObjId;
				_guiNameTargetOSLabel = "miniItem.minimaptargetLabel_onscreen" + tempObjId;

				this.onScreenTarget = TalriNoImage.create(
					_guiNameTargetOS, 
					ResourcesManager.Self.LoadGUITexture("gray_callout"), 
					Mathf.RoundToInt( shipView.pos2D.x ) - 8, 
					Screen.height - Mathf.RoundToInt( shipView.pos2D.y ) - 54,
					128, 64
				);
				this.onScreenTarget.setSkin("Callout");

					if (this.targetNames == null) {
						
						// The split happens once per script and survives DestroyIcon, so a rebuilt
						// callout resumes the cycle; a name without '|' gives one entry, and that
						// label never changes.
						this.targetNames = this.shipView.logic.targetName.Split( '|' );
						this.nameIndex = 0;

					}

				this.onScreenTargetLabel = TalriNoLabel.create(_guiNameTargetOSLabel, this.targetNames[ this.nameIndex ], 16, 32, onScreenTarget, TalriNoComponent.Align.Top, TalriNoComponent.Align.Right);
				this.onScreenTargetLabel.setSkin("CalloutLabel");

					// Loops a 0-to-1 curve over 6 units of Easing time. Each step sets the callout
					// and label alpha to round(255 * val), so 0.5 gives 128, and sets them fully
					// transparent while the ship is off screen.
					this.easeTargetHud = Easing.easeFloat(0, 1, 6, EasingType.CustomAnimationCurve)
					.setAnimationCurveName("TargetAlphaEase")
					.setOnEasingProgressFloat((Easing es, float val) => {
							
						if ( this.onScreenTarget != null ) {

							if( this.shipView.IsOnScreen() ) {

								if (this._shipView is FriendlyViewShip) {

									this.onScreenTarget.setColor( new Color32(0x99,0xFF,0x00, (byte)( Mathf.Clamp( Mathf.RoundToInt( 255 * val ), 0, 255 ) ) ) );
									this.onScreenTargetLabel.setColor( new Color32(0x99,0xFF,0x00, (byte)( Mathf.Clamp( Mathf.RoundToInt( 255 * val ), 0, 255 ) ) ) );

								} else {

									this.onScreenTarget.setColor( new Color32(0xFF,0x00,0x00, (byte)( Mathf.Clamp( Mathf.RoundToInt( 255 * val ), 0, 255 ) ) ) );
									this.onScreenTargetLabel.setColor( new Color32(0xFF,0x00,0x00, (byte)( Mathf.Clamp( Mathf.RoundToInt( 255 * val ), 0, 255 ) ) ) );

								}

							} else if (this._shipView is FriendlyViewShip) {

								this.onScreenTarget.setColor(new Color32(0x99,0xFF,0x00,0x00));						
								this.onScreenTargetLabel.setColor(new Color32(0x99,0xFF,0x00,0x00));						

							} else {

								this.onScreenTarget.setColor(new Color32(0xFF,0x00,0x00,0x00));						
								this.onScreenTargetLabel.setColor(new Color32(0xFF,0x00,0x00,0x00));	

							}

						}

					})
					.setOnEasingComplete(() => {

						// Each completed loop shows the next name and wraps around: "A|B|C" shows
						// A, B, C, A.
						this.nameIndex ++;
						this.nameIndex = this.nameIndex % this.targetNames.Length;
						this.onScreenTargetLabel.setText( this.targetNames[ this.nameIndex ] );

					})
					.loopMe(EasingLoopType.Loop);

				}

				// Keeps the callout 8 pixels left of the ship and 54 pixels above it in flipped
				// screen y.
				onScreenTarget.x = Mathf.RoundToInt( shipView.pos2D.x ) - 8;
				onScreenTarget.y = Screen.height - Mathf.RoundToInt( shipView.pos2D.y ) - 54;

			}
		}
	}

	/// <summary>
	/// Creates a 48-pixel panel centered on (x, y), 200 above the minimap frame in z-order, named
	/// from the shared counter; later calls only recenter it.
	/// </summary>
	protected void SetUpPing(int x, int y) {
			
		//El panel del ping existe?
		if(ping == null)
		{
			//si no existia el ping lo creamos
			int posX = x - pingMaxSize/2;
			int posY = y - pingMaxSize/2;

			_guiNamePing = "miniItem.minimapping" + _instanceCounter;
			ping = TalriNoPanel.create(_guiNamePing, posX, posY, pingMaxSize, pingMaxSize);
			ping.setSkin("PingPanel");
			ping.zorder = HUDMiniMap.frame.zorder + 200;


			_instanceCounter++;





			float easeTime = 1;

			float easeDelay = 0.0f;

			float inFadeTime = 0.3f;
			float outFadeTime = 0.3f;

			// Shrinks the panel from 48 to 16 over one time unit, looping. Alpha rises over the
			// first 0.3, holds at 1, then falls over the last 0.3: elapsed 0.15 gives 0.5, and
			// elapsed 0.85 gives 1 - 0.15 / 0.3 = 0.5.
			Easing.easeFloat(pingMaxSize,16,easeTime,EasingType.InOutQuintic).setDelay(easeDelay)
				.loopMe(EasingLoopType.Loop)
					.onEasingProgressFloat +=
						delegate(Easing es, float val) 
								{
									float alpha = 1;

                                    // After DestroyPing nulls the panel, the easing clears itself
                                    // on its next step instead of resizing a removed component.
                                    if( this.ping == null) {

                                        es.clear();

                                        return;

                                    }

									this.ping.h = this.ping.w = Mathf.RoundToInt(val);

									if(es.elapsed <= inFadeTime)
									{
										alpha = es.elapsed / inFadeTime;
									}
									else if( es.elapsed > inFadeTime && es.elapsed < (es.easeTime - outFadeTime) )
									{
										alpha = 1;
									}
									else
									{
										alpha = 1.0f - ((es.elapsed - (es.easeTime - outFadeTime)) / outFadeTime);
									}

									this.ping.setColor( new Color (1, 1, 1, alpha) );
								};



		}
		else
		{
			// Uses the panel's current animated size, so the shrinking ping stays centered.
			int posX = x - ping.w / 2;//ajustamos la posicion para que el centro del icono del ping caiga en la posicion del minimap
			int posY = y - ping.h / 2;
			ping.x = posX;//ajustamos la posicion para que el centro del icono del ping caiga en la posicion del minimap
			ping.y = posY;
		}
	}

	/// <summary>
	/// Removes the image, the arrow and the callout (clearing the callout's easing first),
	/// deregisters a particle marker by myInstance, and resets the particle flags. Each field is
	/// nulled, so repeated calls from FixedUpdate, Destroy, OnDestroy and OnDisable skip parts
	/// already removed.
	/// </summary>
	protected void DestroyIcon() {

		if (this.icon != null) {
			TalriNo.instance().destroyGuiComponent("miniItem", icon.name);
			this.icon = null;
		}

		if (this.targetImage != null) {
			TalriNo.instance().destroyGuiComponent("miniItem", this.targetImage.name);
			this.targetImage = null;
		}

		if (this.onScreenTarget != null) {

			if ( this.easeTargetHud != null ) {
				this.easeTargetHud.clear();
			}

			TalriNo.instance().destroyGuiComponent("miniItem", this.onScreenTarget.name);
			this.onScreenTarget = null;
		}

		if (this.isParticle) {

			MiniMapViewerScript.particleMM.deregisterME(this.myInstance);
			this.myRegistration = -1;
			this.isParticle = false;
			this.MMfound = false;

		}
		// The next visible frame sets the marker up again.
		initialized = false;
		DestroyPing();

	}

	protected void DestroyPing() {

		if (this.ping != null) {
			TalriNo.instance().destroyGuiComponent("miniItem", ping.name);
			this.ping = null;
		}

	}

	public override void Destroy()
	{
		base.Destroy();		
		DestroyIcon ();
		_destroyed = true;


	}

	public void OnDestroy()
	{
		DestroyIcon ();
	}

	public override void OnDisable()
	{
		base.OnDisable ();
		DestroyIcon ();
		_destroyed = true;
	}
}
