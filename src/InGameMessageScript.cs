using UnityEngine;

/// <summary>
/// On-screen message that grows in, stays time_ seconds, fades over 1 s and removes itself.
/// </summary>
public class InGameMessageScript : MonoBehaviour {

    protected static int instanceCount = 0;
    protected static int activeInstanceCount = 0;

    public static void Create(string message, float size_, float time_) {
        // Each live message is placed 64 px below the last so stacked messages do not overlap;
        // names use a counter that only goes up so they stay unique.
        TalriNoLabel label = TalriNoLabel.create(
            "LGui.InGameMessage" + instanceCount.ToString(), message, 0, activeInstanceCount * 64, null,
            TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle
            );
        label.setSkin("DrawMessage");
        label.gameObject.AddComponent<InGameMessageScript>();

        Easing.easeFloat(0.0f, 1, 0.5f, EasingType.InOutCubic).setOnEasingProgressFloat(
            (es, val) => {
                if (label != null) {
                    label.setColor(new Color(1, 1, 1, val));
                    // The font grows from 0 to size_ over the 0.5 s fade-in.
                    label.setFontSize((int)( val * size_ ));
                }
            }


            );

        // An empty ease used purely as a time_-second timer before the fade-out.
        Easing.easeFloat(0.0f, 1, time_, EasingType.Linear).setOnEasingComplete(
            () => {

                Easing.easeFloat(0.0f, 1, 1, EasingType.Linear).setOnEasingProgressFloat(
                    (es, val) => {
                        if (label != null) {
                            label.setColor(new Color(1, 1, 1, 1.0f - val));
                        }
                    }


                    ).setOnEasingComplete(
                        () => {
                            if (label != null) {
                                TalriNo.instance().destroyGuiComponent("LGui", label.name);
                            }
                            // Freed only after removal, so a new message may reuse the slot of one
                            // that has gone.
                            activeInstanceCount--;
                        }

                        );

            }

            );
        instanceCount++;
        // Counted at creation so the next message goes below this one.
        activeInstanceCount++;
    }

}
