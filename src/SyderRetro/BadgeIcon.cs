/*
 * Shows one end-of-level badge in the outro and applies its reward. A badge is built either from a
 * texture and two values or from a badge logic object. CreateIcon then adds its image, a value
 * label and a fading name, slides it in from the left and shifts the shared parent panel. When the
 * slide ends, hBangComplete adds the level-score bonus or the multiplier to the totals held on
 * SyderRetroViewState_LevelOutro.current and counts the display up. When that count finishes,
 * ScoreAnimation.current.NextMul brings in the next badge, so both statics must be set before
 * CreateIcon runs.
 */
using System;
using UnityEngine;
using telvaTro.Processes;

namespace SyderRetro
{
    public class BadgeIcon : IProcess
    {
        /// <summary>
        /// Stays null for badges made from a texture alone; CreateIcon then names the badge by the
        /// texture instead of the logic's type.
        /// </summary>
        public SyderRetroBadgeLogic logic;
        
        public Texture iconTexture;
        
        /// <summary>
        /// A non-zero value here takes precedence: the label and hBangComplete use the multiplier
        /// only when this is 0.
        /// </summary>
        public float valueToAddToLevelScore;
        public float valueToAddToMulValue;
        
        public TalriNoImage iconGadget;
        public string iconGadgetName;

        public enum STATES 
        {
            SBANG
        }
        
        protected STATES _currentState;
        
        public static BadgeIcon Create(Texture iconTexture, float valueToAddToLevelScore, float valueToAddToMulValue)
        {
            BadgeIcon icon = new BadgeIcon();
            icon.iconTexture = iconTexture;
            icon.valueToAddToLevelScore = valueToAddToLevelScore;
            icon.valueToAddToMulValue = valueToAddToMulValue;
            
            return icon;
        }
        
        public static BadgeIcon Create(SyderRetroBadgeLogic badgeLogic)
        {
            BadgeIcon icon = new BadgeIcon();
            icon.logic = badgeLogic;
            // The texture is looked up by the badge logic's class name under Badge/, and the
            // default badge texture is loaded when that lookup returns null.
            icon.iconTexture = ResourcesManager.Self.LoadGUITexture("Badge/" + badgeLogic.GetType().Name);
            if(icon.iconTexture == null) 
                icon.iconTexture = ResourcesManager.Self.LoadGUITexture("Badge/Badge_Default");
            
            icon.valueToAddToLevelScore = badgeLogic.GetValueToSum();
            icon.valueToAddToMulValue = badgeLogic.GetValueToMul();
            
            return icon;
        }
            
        #region IProcess
        
        public bool ignorePause { get { return false;} }
        
        public void CreateIcon(TalriNoComponent parent , int index)
        {
            // Built from the texture name; hBangComplete tests it for "time" to decide whether to
            // refresh the multiplier label.
            iconGadgetName = "badge_" + iconTexture.name;

            // Starts one screen width to the left, so the slide below brings it on screen.
            iconGadget = TalriNoImage.create("Badges_" + iconGadgetName, iconTexture, -Screen.width,0,64,64 , parent);
            //image to add to  value label
            string labelText = (valueToAddToLevelScore == 0) ? ("x"+valueToAddToMulValue) : ("+" + valueToAddToLevelScore);
            
            
            // With a level bonus of 500 the label reads "+500"; with a bonus of 0 and a multiplier
            // of 1.5 it reads "x1.5".
            TalriNoLabel iconAddValue = TalriNoLabel.create("Badges." + iconGadgetName+"_label", labelText, 0, 70, iconGadget,
                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
            iconAddValue.setSkin("karnivore16Middle");
            
            
            // Named by the badge class, or by the texture for a badge built from a texture alone.
            TalriNoLabel iconName = TalriNoLabel.create("Badges." + iconGadgetName+"_name",
                Localization.Self.Get(logic == null ? iconTexture.name : logic.GetType().Name), 
                100,0, iconGadget ,
                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Right);
            iconName.setSkin("karnivore64Right");
            iconName.setFontSize(35);
            
            // The name stays fully visible for 0.75 s, with an empty 0-to-1 easing used as a
            // timer, then its alpha falls from 1 to 0 over 1 s.
            Easing.easeFloat(0, 1, 0.75f, EasingType.Linear).setOnEasingComplete(delegate()
            {
                Easing.easeFloat(1,0, 1, EasingType.Linear).setOnEasingProgressFloat(delegate(Easing es,float val)
                {
                    if(iconName!=null)
                        iconName.setColor(new Color(1,1,1,val));
                });
            });
            
            int multiGap = 70;
            // Icons line up leftward 70 px apart, offset by half a gap: index 0 lands at x 35,
            // index 1 at -35, index 2 at -105. Arrival triggers hBangComplete.
            Easing.easeFloat(-Screen.width, -index*multiGap +(multiGap/2), 0.4f, 
                             EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val)
            {
                iconGadget.x = (int)val;
            }).onEasingComplete+=hBangComplete;
            
            // Each icon also moves the parent panel 70 px left of where it stands when CreateIcon
            // is called; ScoreAnimation undoes this drift at the end.
            Easing.easeFloat(parent.x, (parent.x-(multiGap/2))- ((multiGap/2)), 0.4f, EasingType.OutInQuartic).setOnEasingProgressFloat(delegate(Easing es, float val)
            {
                parent.x = (int)val;
            });
            
            
            Initialize();
        }
        
        public void SetState(STATES state)
        {
            _currentState = state;
            switch (_currentState)
            {
                default :
                    break;    

            }
        }
        
        public void Initialize()
        {
            ApplicationManager.Run(this);

        }

        public void Update()
        {
            switch (_currentState)
            {
                default:
                    break;
            }
        }


        public void Destroy()
        {

        }
        #endregion
        
        
        /// <summary>
        /// A level bonus counts the red-bar score up over 2 s; otherwise a multiplier counts the
        /// multiplier label up. Either easing calls hLevelScoreAddComplete when it finishes. When
        /// both values are 0 no easing starts, so NextMul is not called from here.
        /// </summary>
        public void hBangComplete()
        {
            // Badges whose name contains "time" skip this block, including its check that an outro
            // is current.
            if( ! this.iconGadgetName.Contains("time")) 
            {
                if(SyderRetroViewState_LevelOutro.current == null)
                    return ;
                
                
                if( SyderRetroViewState_LevelOutro.current.redBarMulLabel != null)
                    SyderRetroViewState_LevelOutro.current.redBarMulLabel.setText("X" + String.Format("{0:0.0}", SyderRetroViewState_LevelOutro.current.mulValue));
            }
            
            if(valueToAddToLevelScore != 0)
            {
                Easing.easeFloat(SyderRetroViewState_LevelOutro.current.currentLevelPoint,
                                 SyderRetroViewState_LevelOutro.current.currentLevelPoint + valueToAddToLevelScore,
                                 2, EasingType.Linear).setOnEasingProgressFloat(delegate(Easing es, float val)
                {
                    SyderRetroViewState_LevelOutro.current.SetScoreText(SyderRetroViewState_LevelOutro.current.redBarScore, val );
                }).onEasingComplete += hLevelScoreAddComplete;
                
                // The new total is stored at once while the easing only animates the text, so the
                // next badge starts from the updated value.
                SyderRetroViewState_LevelOutro.current.currentLevelPoint+= valueToAddToLevelScore;
            }
            else
            {
                if(valueToAddToMulValue != 0)
                {
                    // Multipliers combine by adding their excess over 1: from 1.0, a x1.5 badge
                    // gives 1.5, then a x2 badge gives 2.5.
                    Easing.easeFloat(SyderRetroViewState_LevelOutro.current.mulValue,
                                 SyderRetroViewState_LevelOutro.current.mulValue + (valueToAddToMulValue-1),
                                 2, EasingType.Linear).setOnEasingProgressFloat(delegate(Easing es, float val)
                    {
                        SyderRetroViewState_LevelOutro.current.redBarMulLabel.setText( "X" + String.Format("{0:0.0}", val) );
                    }).onEasingComplete += hLevelScoreAddComplete;
                    
                    SyderRetroViewState_LevelOutro.current.mulValue+= (valueToAddToMulValue-1);
                }
            }
        }
        
        
        /// <summary>
        /// Chains to the next badge once this badge's count-up has finished.
        /// </summary>
        public void hLevelScoreAddComplete()
        {
            ScoreAnimation.current.NextMul();
        }
            
    }
}
