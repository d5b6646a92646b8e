/*
 * Plays a timed spawn effect on a ship. Start reads its timings, draws a random start delay, hides
 * the ship and makes it a ghost. After that delay, Update loads the effect prefab under the ship.
 * As elapsed time passes each threshold, it removes the prefab, shows the ship and re-enables its
 * mover, ends ghost mode and optionally restores it. Once all four steps have run, it may destroy
 * the ship and then removes itself.
 */
using UnityEngine;
using syder;
using SyderRetro;

public class InOutSpawnPrefab : InOutScript {

    const string PREFAB_NAME = "PrefabName";
    const string RANDOM_DELAY = "RandomDelay";
    const string PREFAB_TIMEOUT = "PrefabTime";
    const string INVISIBLE_TIMEOUT = "InvisibleTime";

    const string SHUTDOWN_MOVER = "ShutdownMover";
    const string GHOST_TIMEOUT = "GhostTime";
    const string REGHOST_TIMEOUT = "ReGhostTime";
    const string DESTROY_ON_END = "DestroyOnEnd";



    float elapsed = 0;
    float elapsedStart = 0;
    string prefabName;
    float prefabTimeout;
    float ghostTimeout;
    float reGhostTimeout;
    float invisibleTimeout;
    float randomDelay;
    GameObject inOutPrefab;
    MeshRenderer rnd;
    bool rendSet = false;
    bool prefabSet = false;
    bool ghostSet = false;
    bool reGhostSet = false;
    bool destroyOnEnd = false;
    bool shutDownMover = false;
    CPUMover myMover;


    int stepsDone = 0;
    bool firstTime = true;

    // Use this for initialization
    override public void Start() {
        base.Start();



        prefabName = GetParam(PREFAB_NAME, "idle");
        randomDelay = (float)System.Convert.ToDouble(GetParam(RANDOM_DELAY, "0"));
        destroyOnEnd = GetParam(DESTROY_ON_END, "false") == "true";

        shutDownMover = GetParam(SHUTDOWN_MOVER, "true") == "true";

        // RandomDelay is an upper bound: the actual wait is drawn between 0 and it, so 2 gives 0
        // to 2 seconds.
        randomDelay = Random.Range(0, randomDelay);

        prefabTimeout = (float)System.Convert.ToDouble(GetParam(PREFAB_TIMEOUT, "1"));

        ghostTimeout = (float)System.Convert.ToDouble(GetParam(GHOST_TIMEOUT, "1"));
        reGhostTimeout = (float)System.Convert.ToDouble(GetParam(REGHOST_TIMEOUT, "-1"));
        // The default is the field's current value, 0 on a first Start, so without InvisibleTime
        // the ship shows on the first step frame.
        invisibleTimeout = (float)System.Convert.ToDouble(GetParam(INVISIBLE_TIMEOUT, "" + invisibleTimeout));
        shipView.hideShip();
        shipView.logic.ghostMode = true;
    }

    // Update is called once per frame
    override public void Update() {
        // The mover is fetched on the first Update and, when ShutdownMover holds, disabled until
        // the ship is shown again.
        if (myMover == null) {
            myMover = this.gameObject.GetComponent<CPUMover>();
            if (shutDownMover) {
                myMover.enabled = false;
            }
        }
        if ( elapsedStart < randomDelay) {
            elapsedStart += Time.deltaTime;
            return;
        }

        // The frame the prefab appears counts as time 0, and elapsed grows only from the next
        // frame. With a zero PrefabTime, the prefab is loaded and destroyed on the same frame.
        if (firstTime) {
            elapsed = 0;
            inOutPrefab = ResourcesManager.Self.LoadPrefab(prefabName);
            inOutPrefab.transform.parent = transform;
            inOutPrefab.transform.localPosition = Vector3.zero;
        } else {
            elapsed += Time.deltaTime;
        }
        firstTime = false;

        if (elapsed >= prefabTimeout && !prefabSet) {
            Destroy(inOutPrefab);
            prefabSet = true;
            stepsDone++;
        }

        if (elapsed >= invisibleTimeout && !rendSet) {
            shipView.showShip();
            rendSet = true;
            myMover.enabled = true;
            stepsDone++;
        }

        if (elapsed >= ghostTimeout && !ghostSet) {
            shipView.logic.ghostMode = false;
            ghostSet = true;
            stepsDone++;
        }

        // With the default -1, elapsed passes it on the first step frame, so the step counts as
        // done without touching ghost mode. Only a set value turns ghost mode back on.
        if (elapsed >= reGhostTimeout && !reGhostSet) {
            if (reGhostTimeout != -1)
                shipView.logic.ghostMode = true;
            reGhostSet = true;
            stepsDone++;
        }

        // stepsDone reaches 4 only after each of the four one-shot steps has fired.
        if (stepsDone == 4) {
            if (destroyOnEnd) {
                shipView.Destroy();
            }
            Destroy(this);
        }
    }
}
