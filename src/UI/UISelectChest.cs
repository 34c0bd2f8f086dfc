/*
 * Shows one button per chest type and opens the chest panel for the type the player picks. Initimp
 * collects the enchant and artifact buttons into _tags in that order and wires the close button.
 * On each show, UpdateInfo pairs the keys of the chest manager's chestPanelData with those buttons
 * by position, wrapping each button in a TagItem. A TagItem's click stores its chest type on the
 * chest manager and switches to the enchant panel. Its red dot shows when that type's daily roll
 * counter is at or below zero.
 */
using System.Collections.Generic;
using UnityEngine;
using DataMgr;
using Client.Data;

namespace UI
{
    public class UISelectChest : PanelBase
    {
        private const PanelID id = PanelID.SelectChest;

        public GameObject _btnCLose;

        public GameObject enchantBtn;
        public GameObject artifectBtn;

        public List<GameObject> _tags = new List<GameObject >();


        private List<TagItem> _tagList = new List<TagItem>();
        private List<ChestType> _chestList = new List<ChestType>();

        public UISelectChest()
        {
        }

        public override string GetResPath()
        {
            return "UiSelectChest";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.SelectChest;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            enchantBtn = PanelTools.Find(Root, "EnchantChest");
            artifectBtn = PanelTools.Find(Root, "ArtifactChest");
            _tags.Add(enchantBtn);
            _tags.Add(artifectBtn);

            _btnCLose = PanelTools.Find(Root, "CloseButton");
            if (_btnCLose != null)
            {
                UIEventListener.Get(_btnCLose).onClick = OnCloseBtnClick;
            }
            SetVisible(false);

        }


        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateInfo();
        }
        public void UpdateInfo()
        {
            _tagList.Clear();
            _chestList.Clear();
            int cnt = 0;
            // Keys are paired with buttons in enumeration order, so chestPanelData may hold no
            // more keys than _tags has buttons. New TagItems are built on every show, and
            // assigning onClick replaces the previous handler instead of adding a second one.
            foreach (var item in DataManager.getChestManager().chestPanelData)
            {
                TagItem go = new TagItem();
                go.Init(_tags[cnt],Root);
                _chestList.Add(item.Key);
                _tagList.Add(go);
                cnt++;
            }

            for (int i = 0; i < _tagList.Count; i++)
            {
                _tagList[i].SetType(_chestList[i]);
            }
        }
    }

    /// <summary>
    /// Wraps one chest button, remembering its chest type, its red dot child and the panel root to
    /// hide after a click.
    /// </summary>
    public class TagItem
    {
       private ChestType _type;
        GameObject root;
        public TagItem()
        {

        }
        GameObject redPoint;
        public void Init(GameObject go,GameObject Root)
        {
            UIEventListener.Get(go).onClick = OnGoTo;
            redPoint = PanelTools.Find(go, "RedPoint");
            root = Root;
        }
        /// <summary>
        /// Hides the root object passed to Init directly after requesting the panel switch.
        /// </summary>
        void OnGoTo(GameObject go)
        {
            UIChestManager mgr = DataManager.getChestManager();
            mgr.SetShowType(_type);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIEnchantPanel);
            root.SetActive(false);

        }
        public void SetType(ChestType type)
        {
            _type = type;
            UpdateRed(type);
        }

        /// <summary>
        /// The dot appears when the day's roll counter is 0 or less. For example, an EnchantRoll of
        /// 0 shows it and 1 hides it. None and any unlisted type keep it hidden.
        /// </summary>
        public void UpdateRed(ChestType type)
        {
            bool isShow = false;
            switch (type)
            {
                case ChestType.None:
                    isShow = false;
                    break;
                case ChestType.Enchant:
                    isShow = Singleton<UserData>.me.player.DailyTimes.EnchantRoll > 0 ? false : true;
                    break;
                case ChestType.Artifect:
                    isShow = Singleton<UserData>.me.player.DailyTimes.ArtifactRoll > 0 ? false : true;
                    break;
                default:
                    break;
            }
            redPoint.SetActive(isShow);
        }
    }

}
