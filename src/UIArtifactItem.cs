using UnityEngine;
using UI;
using Client.Data;

/// <summary>
/// One artifact slot beside the equipment slots: the equipped artifact's icon, frame, level and
/// star, a red point when an upgrade is ready, or a plus sign when the slot is empty.
/// </summary>
public class UIArtifactItem : MonoBehaviour
{
    public UISprite spIcon;
    public UISprite sprKuang;
    public UILabel lblLevel;
    public GameObject[] stars = new GameObject[5];
    public GameObject artifactItem;// 没穿法宝显示加号
    public GameObject pSelectObj;
    public GameObject objRed;
    public int index;

    public void SetIndex(int index)
    {
        this.index = index;
    }

    public void SetArtifact(Artifact data, ArtifactRedType redType)
    {
        objRed.SetActive(redType != ArtifactRedType.none);
        artifactItem.SetActive(data != null);
        if (data == null)
        {
            return;
        }
        ItemData itemData = Singleton<Table<ItemData>>.me.GetById(data.artifectData.Id);
        ParameterDef.SetItemAtlasAndIcon(spIcon, itemData.Icon, false);
        sprKuang.spriteName = CardUtils.getTalentBoxName(data.artifect.Quality);
        lblLevel.text = data.artifect.Level.ToString();
        // Only the single star for the current star count is lit, as in the artifact lists.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i == data.artifect.Star - 1);
        }
    }

    public void SetSelectDis(bool isRt)
    {
        pSelectObj.SetActive(isRt);
    }
}
