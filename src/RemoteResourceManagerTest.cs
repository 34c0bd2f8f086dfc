/*
 * A minimal on-screen harness: one button hooks this component's handlers into the download
 * singleton and starts the download, labels show the progress as a truncated whole percent (0.756
 * shows 75) and a finished flag, and a second button loads a named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RemoteResourceManagerTest : MonoBehaviour {
    public float percent = 0.0f;
    public bool finished = false;

    public void OnGUI() {
        GUI.Label(new Rect(200, 5, 200, 50), "percent:" + (int)(100 * percent));
        if (finished) {
            GUI.Label(new Rect(500, 5, 200, 50), "finished");
        }
        if (GUI.Button(new Rect(0, 0, 100, 100), "Begin Download")) {
            // The handlers are assigned before StartDownload, so progress from the first item is
            // already shown.
            RemoteResourceManager.me.onProcess = OnProcess;
            RemoteResourceManager.me.onFinished = OnFinished;
            RemoteResourceManager.me.StartDownload();
        }
        if (GUI.Button(new Rect(0, 100, 100, 100), "Open Scene")) {
            SceneManager.LoadScene("BattleScene001");
        }
    }

    public void OnProcess(float percent) {
        this.percent = percent;
    }

    public void OnFinished() {
        this.finished = true;
    }
}
