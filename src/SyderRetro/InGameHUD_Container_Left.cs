/*
 * Shows the player's health, lives, bomb charge and bomb count in a status widget, and keeps it
 * current through OnValueChange handlers on the ship's attributes. Initialize parents the
 * container to the current GUI layer, creates the widget, subscribes to the attributes, and pushes
 * each current value once. Two handlers also update level stats, recording the first hit and the
 * bombs charged. Destroy removes the "LGui" GUI and unsubscribes.
 */
using UnityEngine;
using telvaTro;
using telvaTro.GUI3D;
namespace SyderRetro {
	public class InGameHUD_Container_Left : GUI3DContainer {

		#region DAL
		protected IGUIScale9 _backGround;
		protected GenericLogicShip _playerShipLogic;
		protected TalriNoPlayerStatus  _playerStatus;
		#endregion DAL

		#region Constructors
		public InGameHUD_Container_Left()                     {}
		#endregion Constructors	
		#region Public
		/// <summary>
		/// The clamps leave 288 and 36 unchanged.
		/// </summary>
		public static float WIDTH  = Mathf.Clamp(288, 100, 400);
		public static float HEIGHT = Mathf.Clamp(36, 32, 64);
		#endregion Public
		#region Public
		/// <summary>
		/// InitPlayerPointers must run before the four handler calls, which read its fields.
		/// Passing the same value as old and new draws the current state without triggering the
		/// first-hit or bombs-charged stats.
		/// </summary>
		public void Initialize() {

			SetUp();
			_playerShipLogic = SyderRetroGame.current.logic.player.ship;

			_playerStatus    = TalriNoPlayerStatus.create("LGui.energy", 64, 32);

			InitPlayerPointers();

			_playerStatus.setShipName(Localization.Self.Get(_playerShipLogic.shipDef.Info.FullName));
			_playerStatus.setSpecialName(Localization.Self.Get(_playerShipLogic.shipDef.Info.Special));
			hHealthValueChanged(_playerHealth.floatValue, _playerHealth.floatValue);
			hLifeValueChanged(_playerLifeNumber.floatValue, _playerLifeNumber.floatValue);
			hBombValueChanged(_playerBomb.floatValue, _playerBomb.floatValue);
			hBombNumberChanged(_playerBombNumber.floatValue, _playerBombNumber.floatValue);

		}
		#endregion Public
		#region Protected
		protected AttributeLogic _playerHealth;
		protected float _playerHealthMax;
		protected AttributeLogic _playerLifeNumber;
		protected AttributeLogic _playerBomb;
		protected float _playerBombMax;
		protected AttributeLogic _playerBombNumber;	
		#endregion Protected
		#region Protected
		/// <summary>
		/// The null check on health makes this run once; all four attributes subscribe together.
		/// </summary>
		protected void InitPlayerPointers() {

			if (_playerHealth == null) {

				_playerHealth = _playerShipLogic.attributes.GetAttribute("Health");
				// Max health comes from parsing the definition's value string, so it must hold a
				// float written with a dot; a max of 0 would make the percentage Infinity or NaN.
				_playerHealthMax = telvaTro.XMLScript.ScriptUtils.float_Parse(_playerHealth.def.valueString);
				_playerHealth.OnValueChange += hHealthValueChanged;

				_playerLifeNumber = SyderRetroGame.current.logic.player.ship.attributes.GetAttribute("LifeNumber");
				_playerLifeNumber.OnValueChange += hLifeValueChanged;

				_playerBomb = _playerShipLogic.attributes.GetAttribute("BombCharge");
				_playerBombMax = _playerBomb.def.maxFloatValue;
				_playerBomb.OnValueChange += hBombValueChanged;

				_playerBombNumber = _playerShipLogic.attributes.GetAttribute("BombNumber");
				_playerBombNumber.OnValueChange += hBombNumberChanged;

			}

		}
		#endregion Protected
		#region Public
		public void hHealthValueChanged(float oldValue, float currentValue) {

			// Reads the attribute rather than the argument; 75 out of a max of 100 sets 0.75.
			float perc = _playerHealth.floatValue / _playerHealthMax;
			_playerStatus.setHealth(perc);

			// Only a drop in health counts, and the time is stored only while the stat is still 0,
			// so later hits keep the first time.
			if (oldValue > currentValue) {

				AttributeLogic firstHitTime = SyderRetroStats.Self.GetLevelStat("PlayerFirstHitTime");

				if (firstHitTime.floatValue == 0) {
					firstHitTime.floatValue = LevelLogic.current.timeLine.time;
				}

			}

		}
		public void hLifeValueChanged(float oldValue, float currentValue) {

			// Fractional counts are truncated, so 2.9 shows as 2.
			int shipsLeft = (int)currentValue;
			_playerStatus.setShipNum(shipsLeft);

		}
		public void hBombValueChanged(float oldValue, float currentValue) {

			if (_playerBomb != null) {
				float charge = _playerBomb.floatValue / _playerBombMax;
				_playerStatus.setPower(charge);
			}

		}
		public void hBombNumberChanged(float oldValue, float currentValue) {

			int bombsLeft = (int)_playerBombNumber.floatValue;

			_playerStatus.setSpecialNum(bombsLeft);

			// On an increase, the stat is set to the new count rather than added to it.
			if (oldValue < currentValue) {

				AttributeLogic bombsCharged = SyderRetroStats.Self.GetLevelStat("PlayerBombsCharged");
				bombsCharged.floatValue = currentValue;

			}

		}
		#endregion Public
		#region Public
		public void SetUp() {

			GameObject.transform.parent        = GUI3DGadget.CURRENT_GUI_LAYER.transform;
			GameObject.transform.localPosition = Vector3.zero;
			GameObject.transform.localRotation = Quaternion.Euler(0,0,0);
			GameObject.transform.localScale    = Vector3.one;

		}
		#endregion Public
		#region Public
		public override void Destroy() {

			// "LGui" is the prefix of the status widget's name set in Initialize; the handlers are
			// then removed so the attributes stop calling into this container.
			TalriNo.instance().destroyGui("LGui");

			if (_playerHealth != null) {
				_playerHealth.OnValueChange -= hHealthValueChanged;
			}

			if (_playerLifeNumber != null) {
				_playerLifeNumber.OnValueChange -= hLifeValueChanged;
			}

			if (_playerBomb != null) {
				_playerBomb.OnValueChange -= hBombValueChanged;
			}

			if (_playerBombNumber != null) {
				_playerBombNumber.OnValueChange -= hBombNumberChanged;
			}

			base.Destroy();

		}
		#endregion Public
	}

}
