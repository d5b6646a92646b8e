/*
 * Plays the list of badge icons one after another at the end of a level, then reveals the final
 * total. The constructor creates the parent panel and starts the process; after a 1 s wait NextMul
 * shows the first icon, and each icon calls NextMul again once its reward has been counted. When
 * the list is used up, NextMul counts the blue total up to the match's Points stat and moves the
 * panel back. hShowFinalScore then fades the red bar away and lifts the blue bar into its place.
 */
using System;
using UnityEngine;
using telvaTro.Processes;
using System.Collections.Generic;

namespace SyderRetro
{
    public class ScoreAnimation : IProcess 
    {        
        #region IProcess
        /// <summary>
        /// Set in Initialize and cleared in Destroy; BadgeIcon reaches NextMul through it.
        /// </summary>
        public static ScoreAnimation current;
        
        protected TalriNoPanel _parentPanel;
        
        protected List<BadgeIcon> _multiList;
        protected BadgeIcon _currentMultiplierIcon;
        
        /// <summary>
        /// Index of the next icon to show; it is incremented on every NextMul call, including the
        /// final one.
        /// </summary>
        protected int _currentMulIcon;
        
        public ScoreAnimation(List<BadgeIcon> multiList)
        {
            _multiList = multiList;

            _parentPanel = TalriNoPanel.create("Outro.Badge_Parent",
                -Screen.width/2+ 128, 0,
                Screen.width, 128,
                null,
                TalriNoComponent.Align.Middle,
                TalriNoComponent.Align.Middle);
            
            _parentPanel.setSkin("EmptyMiddle");
            
            Initialize();
        }
        
        public bool ignorePause { get { return false;} }
        
        
        public void Initialize()
        {
            current = this;
            Easing.easeFloat(0,1, 1, EasingType.Linear).setOnEasingComplete(delegate()
            {
                NextMul();
            });

            ApplicationManager.Run(this);
        }

        public void Update()
        {
        }

        public void Destroy()
        {
            current = null;
        }
        
        public void NextMul()
        {
            Debug.Log("---ICON N"+_currentMulIcon);
            // With an empty list, the first call goes straight to the final total.
            if(_currentMulIcon < _multiList.Count) 
            {
                _currentMultiplierIcon = _multiList[_currentMulIcon] ;
             
                _currentMultiplierIcon.CreateIcon(_parentPanel , _currentMulIcon);
                
                _currentMultiplierIcon.SetState(BadgeIcon.STATES.SBANG);
            }
            else
            {
                // Counts the blue bar over 1 s from the global points read when the outro started
                // to the current Points match stat.
                Easing.easeFloat(SyderRetroViewState_LevelOutro.current.currentGlobalPoint,
                                 SyderRetroStats.Self.GetMatchStat("Points").floatValue, 
                                 1,EasingType.Linear).setOnEasingProgressFloat(delegate(Easing es, float val)
                {
                    SyderRetroViewState_LevelOutro.current.SetScoreText(SyderRetroViewState_LevelOutro.current.blueBarScore , val );
                }).onEasingComplete+= hShowFinalScore;
                
                Debug.Log("ICONSX="+_currentMulIcon);
                
                // Takes back the panel's leftward drift: with 3 icons the index is 3 here, so the
                // panel moves right by 1.5 * 70 - 35 = 70 px.
                Easing.easeFloat(_parentPanel.x,_parentPanel.x + ((_currentMulIcon/2f) *70) - 35, 1, EasingType.Linear).setOnEasingProgressFloat(delegate(Easing es, float val)
                {
                    if(_parentPanel!=null)
                        _parentPanel.x = (int)val;
                });

            }
            _currentMulIcon++;
        }
        
        /// <summary>
        /// After a further 1 s, the red bar fades out while sliding 4 screen widths left; once that
        /// slide ends, the blue bar moves to the red bar's y minus 19.
        /// </summary>
        public void hShowFinalScore()
        {
            Easing.easeFloat(0,1, 1, EasingType.Linear).setOnEasingComplete(delegate()
            {
                Easing.easeFloat(1,0, 1, EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val)
                {
                    SyderRetroViewState_LevelOutro.current.redBar.setColor( new Color(1,1,1 , val));
                });
                
                Easing.easeFloat(SyderRetroViewState_LevelOutro.current.redBar.x,-Screen.width*4 , 1, EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val)
                {
                    SyderRetroViewState_LevelOutro.current.redBar.x = (int)val;
                }).setOnEasingComplete(delegate()
                {
                    Easing.easeFloat(SyderRetroViewState_LevelOutro.current.blueBar.y,SyderRetroViewState_LevelOutro.current.redBar.y - 19, 1, EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val)
                    {
                        SyderRetroViewState_LevelOutro.current.blueBar.y =(int) val;
                    }).setOnEasingComplete(delegate()
                    {
                    });
                });
            });
            
        }
        
        protected void FadeOut()
        {
            
            SyderRetroViewState.GenericFadeOut().setOnEasingComplete(delegate()
            {
                SyderRetroViewState_LevelOutro.current.GoToNextStep();
            });
        }
        #endregion
    }
}
