using UnityEngine;

/// <summary>
/// On-screen message that grows in, stays time_ seconds, fades over 1 s and removes itself.
/// </summary>
public class InGameMessageScript : MonoBehaviour {

    protected static int instanceCount = 0;
    /// <summary>
    /// The slots, 64 px apart, that live messages hold.
    /// </summary>
    protected static System.Collections.Generic.List<int> usedSlots = new System.Collections.Generic.List<int>();

    public static void Create(string message, float size_, float time_) {
        // Each live message takes the first free slot, 64 px below the one above, so stacked
        // messages do not overlap; names use a counter that only goes up so they stay unique.
        int slot = 0;
        while (usedSlots.Contains(slot)) slot++;
        usedSlots.Add(slot);
        TalriNoLabel label = TalriNoLabel.create(
            "LGui.InGameMessage" + instanceCount.ToString(), message, 0, slot * 64, null,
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
                            // that has gone, and never that of one still showing.
                            usedSlots.Remove(slot);
                        }

                        );

            }

            );
        instanceCount++;
    }

}
