/*
 * A lazily created overlay for battle debug messages. GetInstance loads the prefab from Resources
 * on first use, parents it under the UI root panel and caches its component. Later calls return
 * the cached instance. SetMsg shows the message box and sets its text, and ShowMsg toggles the
 * box.
 */
using UnityEngine;

public class UIBattleDebugMsg : MonoBehaviour {

    public GameObject gbMessage;
    public UILabel lbMsg;

    private static UIBattleDebugMsg instance = null;

    public static UIBattleDebugMsg GetInstance()
    {
        if (instance == null)
        {
            GameObject prefab = Resources.Load("UIPrefab/UIBattleDebug") as GameObject;
            if (prefab == null)
            {
                Debuger.LogError("Battle Debug Msg Prefab is null.");
            }
            GameObject go = Instantiate(prefab);
            
            go.transform.parent = UIUtility.GetInstance().rootPanel.transform;
            // The local position and scale are reset after parenting so the overlay sits at the
            // root panel's origin at unit scale.
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            instance = go.GetComponent<UIBattleDebugMsg>();
        }
        return instance;
    }

    public void SetMsg(string msg)
    {
        if (!gbMessage.activeSelf)
        {
            gbMessage.SetActive(true);
        }
        // The text is replaced, not appended.
        lbMsg.text = msg;
    }

    public void ShowMsg(bool isShow)
    {
        gbMessage.SetActive(isShow);
    }
}
