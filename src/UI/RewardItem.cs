/*
 * Shows one reward entry. Init must run first: it finds the Texture sprite and the nameTxt label
 * under the object. UpdateUI fills them with the icon and name of the ItemData row for mId, and
 * SetState(b) shows the sprite when b is true and the TextureCard child otherwise.
 */
using System;
using Client;
using Client.Data;
using UnityEngine;

namespace UI
{
    class RewardItem : UiCommon
    {

        public Item mItemData;
        public int mId;
        public UISprite mTexture;
        public UILabel mLabel;

        public override void Init()
        {
            base.Init();
            mTexture = PanelTools.FindChild<UISprite>(gameObject, "Texture");
            mLabel = PanelTools.FindChild<UILabel>(gameObject, "nameTxt");
        }

        public void UpdateUI() 
        {
            ParameterDef.SetItemAtlasAndIcon(mTexture, Table<ItemData>.me.GetById(mId).Icon,false);
            mLabel.text = Table<ItemData>.me.GetById(mId).Name;
        }

        public void SetState(Boolean b) 
        {
            mTexture.gameObject.SetActive(b); 
            PanelTools.FindChild(gameObject, "TextureCard").SetActive(!b);
        }


    }
}
