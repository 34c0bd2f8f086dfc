/*
 * Swaps a button's pressed and normal sprites, and hides mUnOpenState, on press. This happens only
 * when mIsPress is true and mOpenSate is 1; otherwise pressing changes nothing.
 */
using UnityEngine;

public class UiButtonBase : MonoBehaviour
{
    public GameObject NormalSprite;
    public GameObject OnClickSprite;
    public GameObject mUnOpenState;

    [HideInInspector]
    public int Id;
    [HideInInspector]
    public int mOpenSate;
    [HideInInspector]
    public string mChapterName;
    [HideInInspector]
    public int mStartId;
    [HideInInspector]
    public int mIndex;

    public bool mIsPress = true;

    void OnPress(bool isDown)
    {
        if (mIsPress && mOpenSate == 1)
        {
            NormalSprite.SetActive(false);
            OnClickSprite.SetActive(false);
            mUnOpenState.SetActive(false);
            if (isDown)
            {
                OnClickSprite.SetActive(true);
            }
            else
            {
                NormalSprite.SetActive(true);
            }
        }
    }
}
