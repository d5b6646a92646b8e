/*
 * Types a TextMesh's text out the same way. Start takes the mesh's text as the target and clears
 * it, and Update adds one character once more than waitPerChar seconds have passed.
 */
using UnityEngine;

public class TextTypingFxScript : MonoBehaviour {
    public float waitPerChar;
    int curChar = 0;
    TextMesh tm;

    string myText;
    float elapsed = 0;
    void Start() {
        tm = GetComponent<TextMesh>();
        Restart(tm.text);
    }

    public void Restart(string text) {

        myText = text;
        if (tm != null) {
            tm.text = string.Empty;
        }

        elapsed = 0;
        curChar = 0;
    }

    // Update is called once per frame
    void Update() {
        elapsed += Time.deltaTime;
        // waitPerChar has no default here, so at 0 one character appears on every frame.
        if (elapsed > waitPerChar) {
            if (curChar < myText.Length) {
                elapsed = 0;
                tm.text += myText[curChar];
                curChar++;
            }
        }
    }
}
