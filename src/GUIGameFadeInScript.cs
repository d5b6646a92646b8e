/*
 * Shows a loading screen over the game: a black panel, a label and, unless IsLose is set, a
 * background image with difficulty and controls panels. Get adds one instance to the main camera.
 * Start builds and fades in the widgets. Update pauses the game, waits 20 frames, then waits for
 * the OK key, or goes on at once when IsLose is set. It then calls OnEnd once and fades everything
 * out with the black panel's alpha. At the end it resumes the game, destroys the "fadeIn" GUI
 * group and removes itself.
 */
using UnityEngine;
using SyderRetro;

public class GUIGameFadeInScript : MonoBehaviour {
    /// <summary>
    /// This flag is static, so it applies to every instance. When true, the image and info panels
    /// are not built and the screen dismisses itself without waiting for input.
    /// </summary>
    public static bool IsLose = false;

    /// <summary>
    /// Only gives each black panel a distinct name; it rises once per Start and is never reset.
    /// </summary>
    private static int InstanceCounter = 0;
    protected Color blackScreenColor = new Color(0, 0, 0, 1);
    protected TalriNoPanel blackScreen;
    protected string guiName;
    protected TalriNoLabel textLabel;
    protected float _time = 0;
    protected TalriNoPanel difficultyPanel;
    protected TalriNoLabel difficultyTitle;
    protected TalriNoLabel difficultyText;

    protected TalriNoPanel controlsPanel;
    protected TalriNoLabel controlsText;

    protected TalriNoImage bgimage;


    /// <summary>
    /// Cleared when the fade-out ends, so the next call to Get adds a fresh component.
    /// </summary>
    protected static GUIGameFadeInScript _current;

    public static GUIGameFadeInScript Get() {
        if (_current == null) {
            _current = Camera.main.gameObject.AddComponent<GUIGameFadeInScript>();
        }

        return _current;
    }

    public delegate void FadeInEvent();

    /// <summary>
    /// Invoked at most once per instance, on the first frame that confirms, before the fade-out
    /// begins.
    /// </summary>
    public FadeInEvent OnEnd;

    protected bool ready = false;
    protected bool go = false;
    protected int nFrames = 0;

    public void Start() {
        guiName = "blackScreen" + InstanceCounter;

        // The panel starts at -4, -20 and is 8 pixels wider and 20 pixels taller than the screen,
        // so it covers every edge.
        blackScreen = TalriNoPanel.create("fadeIn." + guiName, -4, -20, Screen.width + 8, Screen.height + 20);
        blackScreen.setSkin("IntroFadeIn");
        blackScreen.setColor(blackScreenColor);
        // Z orders used here are 1000 for the black panel, 1001 for the image, 1002 for the label,
        // 1004 for the panels and 1005 for the panel texts.
        blackScreen.zorder = 1000;
        blackScreen.Update();

        textLabel = TalriNoLabel.create(
            "fadeIn.label", Localization.Self.Get("Loading"), 32, 32, null,
            TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Right
            );

        textLabel.setSkin("LoadingText");
        textLabel.zorder = 1002;

        Easing.easeFloat(0.5f, 1, 0.8f).setOnEasingProgressFloat(
            (es, val) => {
                // Each easing callback tests its widgets for null first, so it does nothing for
                // any that were never built or are already gone.
                if (textLabel != null) {
                    textLabel.setColor(new Color(1, 1, 1, val));
                }
            }
        );
        // These sizes give two 900-wide panels, each 286 high (350 - 64). They are offset -175 and
        // 143 (175 - 32) from the middle.
        int w = 900;
        int h = 700;
        if (!IsLose) {
            // This happens only when not losing, so bgimage stays null on a lose screen; later
            // code tests it for null.
            Texture2D bgimagetexture = ResourcesManager.Self.LoadGUITexture("LoadingBG");
            bgimage = TalriNoImage.create("fadeIn.bgImage", bgimagetexture, 0, 0, bgimagetexture.width, bgimagetexture.height, null,
                                           TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
            bgimage.zorder = 1001;
            difficultyPanel = TalriNoPanel.create(
                "fadeIn.difficultyPanel", 0, -h / 4, w, h / 2 - 64, null,
                                                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle
                );
            difficultyPanel.setSkin("PanelSimple");
            difficultyPanel.zorder = 1004;

            difficultyText = TalriNoLabel.create(
                "fadeIn.difficultyText", Localization.Self.Get(SyderRetroOptions.currentDifficulty.Name + "_Description") , 32, 32, difficultyPanel,

                TalriNoComponent.Align.Top, TalriNoComponent.Align.Left
                );
            difficultyText.setSkin("LoadingInfoText");
            difficultyText.zorder = 1005;
            Texture2D nimage = ResourcesManager.Self.LoadGUITexture("dopefish");

            controlsPanel = TalriNoPanel.create(
                "fadeIn.controlsPanel", 0, h / 4 - 32, w, h / 2 - 64, null,
                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle
                );
            controlsPanel.setSkin("PanelSimple");
            controlsPanel.zorder = 1004;


            controlsText = TalriNoLabel.create(
                "fadeIn.controlsText", Localization.Self.Get("Controls_Description"), 32, 32, controlsPanel,
                TalriNoComponent.Align.Top, TalriNoComponent.Align.Left
                );
            controlsText.setSkin("LoadingInfoText");
            controlsText.zorder = 1005;


            Easing.easeFloat(0f, 1, 0.8f, EasingType.InOutCubic).setOnEasingProgressFloat(
                (es, val) => {
                    Color c = new Color(1, 1, 1, val);
                    if (difficultyPanel != null) {
                        difficultyPanel.setColor(c);
                    }

                    if (difficultyTitle != null) {
                        difficultyTitle.setColor(c);
                    }

                    if (difficultyText != null) {
                        difficultyText.setColor(c);
                    }

                    if (controlsPanel != null) {
                        controlsPanel.setColor(c);
                    }

                    if (controlsText != null) {
                        controlsText.setColor(c);
                    }

                    if (bgimage != null) {
                        bgimage.setColor(c);
                    }
                }


                );

        }
        InstanceCounter++;
    }

    public void Update() {

        // From the fourth frame on, Pause is called every frame until Resume at the end. The first
        // 20 frames do nothing else.
        nFrames++;
        if (nFrames > 3) {
            SyderRetroGame.current.Pause();
        }
        if (nFrames < 20) {
            return;
        }

        // On the first frame past the wait, the label switches to the skip prompt and an easing on
        // the black panel's alpha starts. On later frames the label pulses instead.
        if (!ready) {
            if (!IsLose) {
                textLabel.setText(Localization.Self.Get("Enter_To_Skip"));
            }
            Easing.easeFloat(1.0f, 1, 1.0f, EasingType.InOutQuintic).setOnEasingProgressFloat(
                (es, val) => {
                    blackScreenColor.a = val;
                    if (blackScreen != null) {
                        blackScreen.setColor(blackScreenColor);
                    }
                }


                );
            ready = true;
        } else {
            if (!IsLose) {
                // Alpha 0.5 + cos(7.5t)/2 swings between 0 and 1, about once every 0.84 seconds
                // (2π/7.5).
                textLabel.setColor(new Color(1, 1, 1, 0.5f + Mathf.Cos(Time.time * 7.5f) / 2));
            }
        }
        // The go flag lets OnEnd fire only on the first confirming frame; later presses only keep
        // go set.
        if (telvaTro.Accessibiliy.AccessibilityManager.currentKeyb.OnOk() || IsLose) {
            if (!go && OnEnd != null) {
                OnEnd();
            }
            go = true;
        }

        if (!go) {
            return;
        }

        // Alpha drops by the frame's seconds, so from 1 the fade-out lasts about one second. Every
        // widget shares the same alpha.
        if (blackScreenColor.a > 0) {
            blackScreenColor.a -= Time.deltaTime;
            blackScreen.setColor(blackScreenColor);
            Color c = new Color(1, 1, 1, blackScreenColor.a);
            textLabel.setColor(c);
            if (!IsLose) {
                difficultyPanel.setColor(c);
                difficultyText.setColor(c);

                controlsPanel.setColor(c);
                controlsText.setColor(c);

                if (bgimage != null) {
                    bgimage.setColor(c);
                }
            }
        } else {
            // Once alpha is 0 or below, the game resumes, everything under "fadeIn" is destroyed
            // and _current is cleared before the component removes itself.
            SyderRetroGame.current.Resume();
            TalriNo.instance().destroyGui("fadeIn");
            _current = null;

            Destroy(this);

        }

    }
}
