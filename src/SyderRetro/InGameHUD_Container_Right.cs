/*
 * Shows the level score, the match score and the points multiplier as labels at the top of the
 * screen. Initialize fetches the stats and creates the labels, so it must run before Update.
 * Update polls the stats every frame and rewrites a label only when its value has changed. It also
 * raises the level's maximum-multiplier stat.
 */
using UnityEngine;

using telvaTro.GUI3D;

namespace SyderRetro {
	public class InGameHUD_Container_Right : GUI3DContainer {

		#region DAL
		protected AttributeLogic _playerPoints;
		protected AttributeLogic _globalPoints;
		protected AttributeLogic _pointsMultiplier;

		protected TalriNoLabel _levelScore;
		protected TalriNoLabel _scoreMul;
		protected TalriNoLabel _scoreLabel;

		protected float _lastPoints;

		#endregion DAL
	
		#region Constructors
		public InGameHUD_Container_Right() {

		}
		#endregion Constructors

		#region Public

		public void Initialize() {

			_globalPoints = SyderRetroStats.Self.GetMatchStat("Points");
			_pointsMultiplier = SyderRetroStats.Self.GetLevelStat("PointsMultiplier");

			this.InitPlayerScorePointers();

			// On a screen 1280 wide, the score goes at x 520 and the right-aligned multiplier at
			// 764; on small screens they move to 580 and 702.
			int posX = Screen.width/2 - 120;
			int posXmul = posX + 244;

			if (SyderRetroView.IsSmallScreen()) {
				posX += 60;
				posXmul = posX + 122;
			}

			int posY = 16;

			this._levelScore = TalriNoLabel.create("LGui.score", this.levelScoreString, posX, posY + 4, null, TalriNoLabel.Align.Top, TalriNoLabel.Align.Left);
			this._levelScore.setSkin("LevelScoreText");
			this._scoreMul = TalriNoLabel.create("LGui.scoremul", "XM", posXmul, posY - 4, null, TalriNoLabel.Align.Top, TalriNoLabel.Align.Right);
			this._scoreMul.setSkin("ScoreMulText");
			this._scoreLabel = TalriNoLabel.create("LGui.scorelabel", this.globalScoreString, posX, posY + 2, null, TalriNoLabel.Align.Top, TalriNoLabel.Align.Left);
			this._scoreLabel.setSkin("ScoreLabel");
			if ( SyderRetroView.IsSmallScreen() ) {
				this._levelScore.setFontSize(32);
			}

		}

		#endregion Public

		#region Public
		public void Update() {

			this.InitPlayerScorePointers();

			float playerPoints = this._playerPoints.floatValue;

			// Both score texts are rebuilt only when the level points change, so the match score
			// label refreshes only then. _lastPoints starts at 0, matching the text Initialize
			// already set.
			if (this._lastPoints != playerPoints) {

				this._levelScore.setText(this.levelScoreString);
				this._lastPoints = this._playerPoints.floatValue;
				this._scoreLabel.setText(this.globalScoreString);

			}

			// A multiplier of 2 gives "X2", and 0 or below gives an empty string; the initial "XM"
			// never matches, so the first Update replaces it.
			string guiMul = this._pointsMultiplier.floatValue > 0 ? "X" + this._pointsMultiplier.floatValue : string.Empty;

			if (this._scoreMul.text != guiMul) {

				this._scoreMul.setText( guiMul );

				AttributeLogic maxKillMulti = SyderRetroStats.Self.GetLevelStat("PlayerMaxKillMultiplier");

				// The max multiplier stat only ever rises.
				if (maxKillMulti.floatValue < this._pointsMultiplier.floatValue) {
					maxKillMulti.floatValue = this._pointsMultiplier.floatValue;
				}

			}

		}
		#endregion Public

		#region Protected
		protected string globalScoreString { 
			get {
				// Pads to at least eight digits, so 1234 becomes "00001234".
				return "score " + string.Format("{0:00000000}", this._globalPoints.floatValue);
			}
		}
		protected string levelScoreString { 
			get {
				return string.Format("{0:00000000}", this._playerPoints.floatValue);
			}
		}

		public override void Destroy() {

			base.Destroy();

		}

		protected void InitPlayerScorePointers() {

			if (this._playerPoints == null) {
				this._playerPoints = SyderRetroStats.Self.GetLevelStat("Points");
			}

		}
		#endregion Protected
	}

}
