/*
 * Shows one gem item with its icon, a quality frame and a name coloured by break level, then plays
 * a left or right tween. A "pre" item shows the level below breakLv. A non-pre item keeps a hidden
 * clone of its frame that shows the previous level: the clone is shown while the real frame is
 * hidden, and the tween callbacks swap them back.
 */
using UnityEngine;
using Client.Data;
using DataMgr;
using Net.Data;

namespace UI
{
    public class GemSuccessItem {
        private UISprite mIcon;
        private UISprite mKuang;
        private UILabel mName;
        private UISprite kuangBefore;
        private GameObject Root;
        public GemSuccessItem(GameObject root, bool isPre) {
            Root = root;
            mIcon = PanelTools.Find<UISprite>(root, "ItemIcon/Icon");
            mKuang = PanelTools.Find<UISprite>(root, "ItemIcon/IconBianKuang");
            // The clone is made only here, so calling UpdateItem with isPre false needs an
            // instance that was built with isPre false.
            if (!isPre)
            {
                kuangBefore = UISprite.Instantiate(mKuang); 
                kuangBefore.transform.parent = mKuang.transform.parent;
                kuangBefore.gameObject.SetActive(false);
            }
            mName = PanelTools.Find<UILabel>(root, "TalentName");
        }
        public void UpdateItem(ItemData itemData, int breakLv, bool isPre = true) {
            // Example: breakLv 3 with isPre true shows level 2; with isPre false it shows level 3,
            // and the clone gets level 2's frame.
            breakLv = isPre ? breakLv - 1 : breakLv;
            ParameterDef.SetItemAtlasAndIcon(mIcon, itemData.Icon);
            mKuang.spriteName = CardUtils.getQualityBoxName(breakLv);
            Singleton<Client.Data.UiCardData>.me.GetGemColorName(mName, breakLv, itemData.Name);
            Singleton<Client.Data.UiCardData>.me.GetColorsByQuality(breakLv, mName);

            if (!isPre)
            {
                kuangBefore.gameObject.SetActive(true);
                Utils.ResetTransform(kuangBefore.gameObject);
                mKuang.gameObject.SetActive(false);
            }

            if (kuangBefore != null)
            {
                ParameterDef.SetCommonAtlasAndIcon(kuangBefore, CardUtils.getQualityBoxName(breakLv-1));
            }

            if (!isPre)
            {
                // When the frame tween starts, StartCallBack shows the new frame. When it ends,
                // EndCallBack hides the clone and HideUnClickAction runs, pairing with the
                // ShowUnClickAction that the pre item's tween starts.
                SingletonMonoBehaviour<UtilsTweenManager>.me.SetTween(Root, UtilsTweenIdType.BreakRight, 2, Utils.GetActionArray(2, new System.Action[0]), Utils.GetActionArray(2, new System.Action[0]));
                SingletonMonoBehaviour<UtilsTweenManager>.me.SetTween(mKuang.gameObject, UtilsTweenIdType.BreakFrameRight, 2, Utils.GetActionArray(2, new System.Action[] { StartCallBack }), Utils.GetActionArray(2, new System.Action[] { EndCallBack, BaseDataFun.HideUnClickAction }));
            }
            else {
                SingletonMonoBehaviour<UtilsTweenManager>.me.SetTween(Root, UtilsTweenIdType.BreakLeft, 2, Utils.GetActionArray(2, new System.Action[] { BaseDataFun.ShowUnClickAction }), Utils.GetActionArray(2, new System.Action[0]));
            }
        }

        void StartCallBack() {
            mKuang.gameObject.SetActive(true);
        }

        void EndCallBack() {
            kuangBefore.gameObject.SetActive(false);
        }
    }
}
