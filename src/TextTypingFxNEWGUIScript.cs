/*
 * Types a label's text out one character at a time. Start takes the label's current text as the
 * target and clears the label. Update appends one character once more than waitPerChar seconds
 * have passed. restart begins again with new text (null becomes empty), and complete shows all of
 * it at once.
 */
using UnityEngine;

public class TextTypingFxNEWGUIScript : MonoBehaviour {
    public float waitPerChar = 0.05f;
    int curChar = 0;
    public TalriNoLabel tm;

    string myText;
    float elapsed = 0;


    // Use this for initialization
    void Start() {

        if (tm == null) {
            tm = this.gameObject.GetComponent<TalriNoLabel>();

        }
        restart(tm.text);
    }

    public void complete() {
        curChar = myText.Length;
        tm.text = myText;
        tm.setText(tm.text);
    }

    public bool isComplete() {
        return curChar >= myText.Length;
    }

    public void restart(string text) {
        if (text == null)
            text = string.Empty;

        myText = text;
        if (tm != null) {
            tm.text = string.Empty;
            tm.setText(tm.text);
        }

        elapsed = 0;
        curChar = 0;
    }

    // Update is called once per frame
    void Update() {
        elapsed += Time.deltaTime;
        // At the default 0.05 seconds, a 20-character text takes just over one second. At most one
        // character is added per frame, so the frame rate caps the speed.
        if (elapsed > waitPerChar) {
            if (curChar < myText.Length) {
                elapsed = 0;
                tm.text += myText[curChar];
                tm.setText(tm.text);
                curChar++;
            }
        }
    }
}
