/*
 * Four touch controls for the in-game HUD: a back button, bomb and fire buttons, and a movement
 * joystick. Each one builds its sprites in the constructor, sets _pressed on Down and clears it on
 * Up, and destroys its sprites after the base Destroy. The bomb and fire buttons swap a normal
 * sprite for a pressed one at fixed spots. The joystick appears where the touch starts, fades in,
 * and on each Pressed turns the drag offset into a clamped direction and distance in MoveVector.
 */
using UnityEngine;

namespace SyderRetro {
	/// <summary>
	/// A single sprite centered on its texture and fixed at (18, 18); it only tracks press state.
	/// </summary>
	public class GUI2DBackTouchArea : GUI2DTouchArea  {

		protected bool			_pressed;
		protected Sprite			_base;

		public GUI2DBackTouchArea( Rect rect ) : base( rect ) {

			this._base = new Sprite();
			this._base.MainTexture = ResourcesManager.Self.LoadGUITexture("iback");
			this._base.CenterX		= this._base.MainTexture.width / 2;
			this._base.CenterY		= this._base.MainTexture.height / 2;
			this._base.X = 18;
			this._base.Y = 18;

		}

		public bool IsPressed {
			get {
				return this._pressed;
			}
		}

		public override void Update() {

			base.Update();

		}

		public override void Down(Vector2 position) {
			base.Down(position);
			this._pressed = true;
		}

		public override void Up(Vector2 position) {
			base.Up(position);
			this._pressed = false;
		}

		public override void Pressed(Vector2 position) {

			base.Pressed(position);

		}

		public override void Destroy() {
			base.Destroy();
			this._base.Destroy();
		}

	}
	/// <summary>
	/// The normal and pressed sprites share one center at x 100 and y Screen.height - 230, read
	/// once at construction; Down and Up swap which one is visible.
	/// </summary>
	public class GUI2DBombTouchArea : GUI2DTouchArea  {

		protected bool			_pressed;
		protected Sprite			_base;
		protected Sprite			_rollover;

		public GUI2DBombTouchArea( Rect rect ) : base( rect ) {

			this._base = new Sprite();
			this._base.MainTexture = ResourcesManager.Self.LoadGUITexture("firebutton");
			this._base.CenterX		= this._base.MainTexture.width / 2;
			this._base.CenterY		= this._base.MainTexture.height / 2;

			this._rollover = new Sprite();
			this._rollover.MainTexture = ResourcesManager.Self.LoadGUITexture("firebuttonbg");
			this._rollover.CenterX		= this._rollover.MainTexture.width / 2;
			this._rollover.CenterY		= this._rollover.MainTexture.height / 2;

			this._rollover.X	= this._base.X = 100;
			this._rollover.Y	= this._base.Y = Screen.height - 230;

			this._rollover.Visible	= false;

		}

		public bool IsPressed {
			get {
				return this._pressed;
			}
		}

		public override void Update() {

			base.Update();

		}

		public override void Down(Vector2 position) {
			base.Down(position);
			this._pressed = true;
			this._base.Visible		= false;
			this._rollover.Visible	= true;
		}

		public override void Up(Vector2 position) {
			base.Up(position);
			this._pressed = false;
			this._base.Visible		= true;
			this._rollover.Visible	= false;
		}

		public override void Pressed(Vector2 position) {

			base.Pressed(position);

		}

		public override void Destroy() {
			base.Destroy();
			this._base.Destroy();
			this._rollover.Destroy();
		}

	}
	/// <summary>
	/// Same layout as the bomb button, placed 130 pixels lower at Screen.height - 100.
	/// </summary>
	public class GUI2DFireTouchArea : GUI2DTouchArea  {

		protected bool			_pressed;
		protected Sprite			_base;
		protected Sprite			_rollover;

		public GUI2DFireTouchArea( Rect rect ) : base( rect ) {

			this._base = new Sprite();
			this._base.MainTexture = ResourcesManager.Self.LoadGUITexture("firebutton");
			this._base.CenterX		= this._base.MainTexture.width / 2;
			this._base.CenterY		= this._base.MainTexture.height / 2;

			this._rollover = new Sprite();
			this._rollover.MainTexture = ResourcesManager.Self.LoadGUITexture("firebuttonbg");
			this._rollover.CenterX		= this._rollover.MainTexture.width / 2;
			this._rollover.CenterY		= this._rollover.MainTexture.height / 2;

			this._rollover.X	= this._base.X = 100;
			this._rollover.Y	= this._base.Y = Screen.height - 100;

			this._rollover.Visible	= false;

		}

		public bool IsPressed {
			get {
				return this._pressed;
			}
		}

		public override void Update() {

			base.Update();

		}

		public override void Down(Vector2 position) {
			base.Down(position);
			this._pressed = true;
			this._base.Visible		= false;
			this._rollover.Visible	= true;
		}

		public override void Up(Vector2 position) {
			base.Up(position);
			this._pressed = false;
			this._base.Visible		= true;
			this._rollover.Visible	= false;
		}

		public override void Pressed(Vector2 position) {

			base.Pressed(position);

		}

		public override void Destroy() {
			base.Destroy();
			this._base.Destroy();
			this._rollover.Destroy();
		}

	}
	public class GUI2DMoveTouchArea : GUI2DTouchArea  {

		protected bool			_pressed;
		protected Sprite			_base;
		protected Sprite			_head;
		protected Sprite			_stickBase;
		protected Sprite			_stick;
		public Vector3			MoveVector;
		/// <summary>
		/// Radius in pixels that caps both the drawn stick length and the distance stored in
		/// MoveVector.z.
		/// </summary>
		protected float			maxDist = 70;


		public GUI2DMoveTouchArea( Rect rect ) : base( rect ) {
			this._base = new Sprite();
			this._base.MainTexture = ResourcesManager.Self.LoadGUITexture("joybase");
			this._base.CenterX		= this._base.MainTexture.width / 2;
			this._base.CenterY		= this._base.MainTexture.height / 2;

			this._stickBase = new Sprite();
			this._stickBase.MainTexture = ResourcesManager.Self.LoadGUITexture("stickbase");
			this._stickBase.CenterX		= this._stickBase.MainTexture.width / 2;
			this._stickBase.CenterY		= this._stickBase.MainTexture.height / 2;

			this._stick = new Sprite();
			this._stick.MainTexture = ResourcesManager.Self.LoadGUITexture("stick");
			// CenterX 0 anchors the stick at its left end, so it grows out from the joystick
			// center as Width follows the drag.
			this._stick.CenterX		= 0;
			this._stick.CenterY		= this._stick.MainTexture.height / 2;

			this._head = new Sprite();
			this._head.MainTexture = ResourcesManager.Self.LoadGUITexture("head");
			this._head.CenterX		= this._head.MainTexture.width / 2;
			this._head.CenterY		= this._head.MainTexture.height / 2;

			this._stickBase.Alpha = this._head.Alpha = this._stick.Alpha = this._base.Alpha = 0;
			this._stickBase.Visible = this._head.Visible = this._stick.Visible = this._base.Visible = false;
		}

		public override void Update() {

			base.Update();
			// Fades all four sprites in by Time.deltaTime per frame, reaching full alpha about one
			// second after Down resets it to 0.
			if (this._base.Alpha < 1) {
				this._base.Alpha += Time.deltaTime;
				this._head.Alpha = this._stick.Alpha = this._stickBase.Alpha = this._base.Alpha;
			}
		}

		public override void Down(Vector2 position) {
			base.Down(position);
			this._pressed = true;
			this._base.X = position.x;
			// Touch y is subtracted from Screen.height, the same flip Pressed uses, so the base
			// lands under the finger.
			this._base.Y = Screen.height - position.y;
			this._base.Alpha = 0;
			this._stick.X = this._stickBase.X = this._base.X;
			this._stick.Y = this._stickBase.Y = this._base.Y;

			this._stickBase.Visible = this._head.Visible = this._stick.Visible = this._base.Visible = true;
		}

		/// <summary>
		/// Recenters the head, shrinks the stick to width 1 and zeroes MoveVector; the sprites stay
		/// visible.
		/// </summary>
		public override void Up(Vector2 position) {
			base.Up(position);
			this._pressed		= false;
			this._head.X			= this._base.X;
			this._head.Y			= this._base.Y;
			this._stick.Width		= 1;
			this.MoveVector		= Vector3.zero;
		}

		public override void Pressed(Vector2 position) {

			base.Pressed(position);

			// Finger offset from the base in sprite coordinates. With the base at (100, 500) and a
			// touch at x 200 level with the base, this gives x 100, y 0, angle 0 and distance 100.
			float position_y		= Screen.height - position.y - this._base.Y;
			float position_x		= position.x - this._base.X;
			float angle				= Mathf.Atan2(position_y, position_x);
			double position_z		= System.Math.Sqrt(position_x * position_x + position_y * position_y);
			float degrees			= angle * Mathf.Rad2Deg;

			// A drag past maxDist is clamped to the circle, so the example becomes x 70, y 0,
			// distance 70.
			if ( position_z > this.maxDist ) {

				position_x 			= Mathf.Cos(angle) * this.maxDist;
				position_y 			= Mathf.Sin(angle) * this.maxDist;
				position_z			= this.maxDist;

			}

			float distance	= (float)position_z;
			this._head.X	= this._base.X + Mathf.Cos(angle) * distance;
			this._head.Y	= this._base.Y + Mathf.Sin(angle) * distance;

			this._stick.Width		= this._stick.MainTexture.width;

			this._stickBase.Angle	= degrees;
			this._stick.Angle		= degrees;

			this._stick.Width		= distance;
			this._stick.Angle		= degrees;
			this._head.Angle		= degrees;
			// x and y hold the unit direction and z the clamped distance, so the example gives (1,
			// 0, 70); zero distance yields zero instead of a division by it.
			this.MoveVector 	= position_z == 0 ? Vector3.zero : new Vector3(position_x / distance, position_y / distance, distance);
		}

		public override void Destroy() {
			base.Destroy();
			this._stick.Destroy();
			this._stickBase.Destroy();
			this._base.Destroy();
			this._head.Destroy();
		}

	}
}
