/*
 * Shows a power value on a label and remembers the last value per panel, so that a later call can
 * animate from the old value to the new one. Every call first stops any rolling number, hides the
 * label's "poserLabel" child and disables its scale tween.
 */
using System.Collections.Generic;
using UnityEngine;

public class UtilsFpTweenManager : Singleton<UtilsFpTweenManager>
{
    Dictionary<UI.PanelID, long> dicLastFp = new Dictionary<UI.PanelID, long>();
    public void SetFp(UI.PanelID panelId, long fp, UILabel lblFp, bool isShowChangeNum = true)
    {
        // Earlier effects on the label are stopped before it is written again.
        Reset(lblFp.gameObject);

        bool hasFp = dicLastFp.ContainsKey(panelId);
        long lastFp = 0;
        if (hasFp)
        {
            lastFp = dicLastFp[panelId];
        }

        // The first call for a panel, a stored 0 or isShowChangeNum false sets the text directly.
        // Otherwise a change animates: calls with 1000 and then 1200 play an effect from 1000 to
        // 1200.
        if (isShowChangeNum == false || hasFp == false || lastFp == 0)
        {
            lblFp.text = Client.Data.UserData.getPowerStr(fp);
        }
        else
        {
            if (fp != lastFp)
            {
                lblFp.PlayEffect((int)lastFp, (int)fp);
            }
            else if (lblFp.text != Client.Data.UserData.getPowerStr(lastFp))
            {
                // This branch writes the same getPowerStr format used in the first branch.
                lblFp.text = Client.Data.UserData.getPowerStr(lastFp);
            }
        }

        // The new value is stored whichever branch ran, so even a direct set becomes the starting
        // point of the next animation.
        if (hasFp)
        {
            dicLastFp[panelId] = fp;
        }
        else
        {
            dicLastFp.Add(panelId, fp);
        }
    }

    private void Reset(GameObject go)
    {
        ResetNumRolling(go);
        ResetLabel(go);
        ResetTween(go);
    }

    private void ResetNumRolling(GameObject go)
    {
        var numRolling = go.GetComponent<NumberRolling>();
        if (numRolling != null)
        {
            numRolling.Reset();
        }
    }

    private void ResetLabel(GameObject go)
    {
        var posLbl = UI.PanelTools.FindChild(go, "poserLabel");
        if (posLbl != null)
        {
            posLbl.SetActive(false);
        }
    }

    private void ResetTween(GameObject go)
    {
        var tween = go.GetComponent<TweenScale>();
        if (tween != null)
        {
            tween.enabled = false;
        }
    }
}
