/*
 * Holds two small UI helpers. ModelAirBubbleTween starts an iTween move on its GameObject and
 * reports back through Onback when the move completes. TuiSongItem fills one list entry for a
 * system unlock from a SystemUnlockData record. When clicked, it opens the open-system panel with
 * that same record.
 */
using UnityEngine;
using System.Collections;
namespace UI
{
    class ModelAirBubbleTween : MonoBehaviour
    {
        public delegate void DelegateBack(GameObject go);
        /// <summary>
        /// Must be assigned before the tween finishes, because AnimationEnd invokes it directly.
        /// </summary>
        public DelegateBack Onback;
        void Start()
        {
        }
        /// <summary>
        /// iTween calls this by name through the oncomplete entry. The string it receives is the
        /// oncompleteparams value and is not read.
        /// </summary>
        void AnimationEnd(string str)
        {
            Onback(gameObject);
        }
        public void Init()
        {
            // Stops any tween already running on this object, so a repeated Init starts one fresh
            // move.
            iTween.Stop(gameObject);
            Hashtable hash = new Hashtable();
            hash.Add("delay", 1.2f);
            hash.Add("oncomplete", "AnimationEnd");
            hash.Add("oncompleteparams", "end");
            hash.Add("oncompletetarget", gameObject);
            iTween.MoveTo(gameObject, (Hashtable)hash);
        }
    }

    public class TuiSongItem
    {
        public UITexture Icon;
        public UILabel name;
        public UILabel needLevel;
        public SystemUnlockData mData;
        public TuiSongItem(SystemUnlockData data, GameObject item)
        {
            Icon = PanelTools.Find<UITexture>(item, "Icon");
            name = PanelTools.Find<UILabel>(item, "SystemName");
            needLevel = PanelTools.Find<UILabel>(item, "Label");
            mData = data;
            // Name455 is used as a format string, with the unlock level filling its placeholder.
            // This matches the level text UiOpenSystemPanel shows.
            needLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name455), data.NeedLevel);
            name.text = data.Note;
            // The icon texture is loaded from Resources under UiTexUseCode/Word, using the
            // record's PushIcon name.
            Icon.mainTexture = Resources.Load<Texture>("UiTexUseCode/Word/" + data.PushIcon);
            UIEventListener.Get(item).onClick = OnItemClick;
        }

        void OnItemClick(GameObject go)
        {
            // The panel is switched in first so that GetPanel returns it, then UpdateUi fills it
            // with this item's record.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.OpenSystemPanel,null,true);
            PanelManage.me.GetPanel<UiOpenSystemPanel>(PanelID.OpenSystemPanel).UpdateUi(mData);
        }
    }

}
