/*
 * Swaps two sprite objects so that NormalBtn shows the normal look and ClickBtn the pressed look.
 */
using UnityEngine;

public class UIEquipButton : MonoBehaviour
{
    public GameObject NormalSprite;
    public GameObject OnClickSprite;

    public void NormalBtn()
    {
        NormalSprite.SetActive(true);
        OnClickSprite.SetActive(false);
    }

    public void ClickBtn()
    {
        NormalSprite.SetActive(false);
        OnClickSprite.SetActive(true);
    }
}
