/*
 * Holds Inspector-assigned widgets for a skill detail panel; Start routes clicks on JinXiuBtn to
 * JiuXiuClick through NGUI's UIEventListener.
 */
using UnityEngine;


public class UiGodDetails : UiCommon
{
    public UISprite JiNengIcon;
    public UILabel JiNengName;
    public UILabel JiNengLv;
    public UILabel JinBi;
    public UILabel JiNengDesc;
    public UILabel JiNengJieGuo;
    public UISprite JinXiuIcon;
    public UISprite JinXiuBar;
    public UILabel JinXiuLabel;
    public UIButton JinXiuBtn;

    void Start()
    {       
        // Assigning onClick replaces any earlier handler on that listener.
        UIEventListener.Get(JinXiuBtn.gameObject).onClick = JiuXiuClick;
    }

    void Update()
    {
    }
    /// <summary>
    /// 进修
    /// </summary>
    /// <param name="go"></param>
    private void JiuXiuClick(GameObject go)
    {
    }
}
