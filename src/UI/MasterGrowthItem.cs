/*
 * Drives one entry of a master growth list. The constructor finds the frame, icon, level and
 * refine labels, progress bar and six star objects under the given object, and it registers the
 * click. UpdateUi copies an ItemShowData into those widgets, and it picks the atlas, the visible
 * widgets and the background by the display type that DataManager holds for the whole view, not by
 * anything in the data. On click, the equipment types first load equip strength data for the
 * stored equip id and then run the callback. UpdateUi must run before a click, because Onclick
 * reads the data it stored.
 */
using UnityEngine;
using UI;
using Client.Data;
using DataMgr;
namespace UI
{
    class MasterGrowthItem
    {

        private GameObject mObj;

        UISprite sprIcon;
        UISprite sprKuang;
        UILabel lblLevel;
        UILabel lblJingLianLv;
        UISlider mSlider;
        UILabel lblName;
        GameObject jinglianKuang;
        UILabel lblprogress;
        UISprite sprDi;
        private System.Action clickDo;

        ItemShowData _itemShowData;

        /// <summary>
        /// Six star slots filled by the constructor from "Stars/StarClone0" to "Stars/StarClone5"
        /// under the frame; UpdateUi turns on as many as the data's star count.
        /// </summary>
        GameObject[] stars = new GameObject[6];

        /// <summary>
        /// The callback c runs after each click that is not cut short. Every widget except the
        /// slider, name and progress label is looked up under the "Kuang" frame, so that child must
        /// exist first.
        /// </summary>
        public MasterGrowthItem(GameObject obj,System.Action c)
        {
            mObj = obj;
            clickDo = c;
            UIEventListener.Get(obj).onClick = Onclick;

            sprKuang = PanelTools.FindChild<UISprite>(obj, "Kuang");
            sprIcon = PanelTools.FindChild<UISprite>(sprKuang.gameObject, "Icon");
            sprDi = PanelTools.FindChild<UISprite>(sprKuang.gameObject, "Di");
            lblLevel = PanelTools.FindChild<UILabel>(sprKuang.gameObject, "EquipLevel");
            lblJingLianLv = PanelTools.FindChild<UILabel>(sprKuang.gameObject, "JingLianDengJ");
            jinglianKuang = PanelTools.FindChild(sprKuang.gameObject, "JingLianBianKuang");
            mSlider = PanelTools.FindChild<UISlider>(obj, "JingDuTiao");
            lblName = PanelTools.FindChild<UILabel>(obj, "Name");
            lblprogress = PanelTools.FindChild<UILabel>(obj, "JinDu");
            for (int i=0;i<stars.Length;i++)
            {
                stars[i]= PanelTools.Find(sprKuang.gameObject, "Stars/StarClone" + i);
            }
                
        }


        public void UpdateUi(ItemShowData _data)
        {
            _itemShowData = _data;
            lblName.text = _data.Name;
            sprIcon.spriteName = _data.sprIconName;
            // This is the default level text; the card cultivate branch below overwrites it with
            // an empty string.
            lblLevel.text = _data.level.ToString();
           // The display type is read from the shared master growth data, so every item in the
           // list takes the same branch. A type with no case leaves the atlas, frame and
           // background as they were.
           switch (DataManager.getMasterGrowthData().showType)
            {
                case MasterGrowthType.CardEnchant:
                case MasterGrowthType.CardEnhance:
                case MasterGrowthType.CardCultivate:
                    // The three card types share one case: cultivate uses the item atlas and
                    // clears the level text, while enchant and enhance use the talent atlas.
                    if (DataManager.getMasterGrowthData().showType == MasterGrowthType.CardCultivate)
                    {
                        ParameterDef.SetItemAtlasAndIcon(sprIcon, _data.sprIconName, false);
                        lblLevel.text = string.Empty;
                    }
                    else
                    {
                        ParameterDef.SetTalentAtlasAndIcon(sprIcon, _data.sprIconName);
                    }
                    // Cards never show the refine frame or refine label.
                    setObjActive(false);
                    sprKuang.spriteName= CardUtils.getQualityBoxName(_data.quality);
                    
                    // Cards always use the first background entry whatever their quality; only the
                    // frame depends on quality.
                    sprDi.spriteName = GameData.m_BgQuality[0];
                    break;

                case MasterGrowthType.EquipStrength:
                case MasterGrowthType.EquipUpStar:
                    // The refine frame and refine label show only when the entry is equipment.
                    setObjActive(_data.isEquip);
                    ParameterDef.SetItemAtlasAndIcon(sprIcon, _data.sprIconName, false);
                    lblJingLianLv.text= _data.jinglianLevel.ToString();
                    // Quality is one-based here: quality 1 uses background entry 0 and quality 4
                    // uses entry 3.
                    sprDi.spriteName = GameData.m_BgQuality[_data.quality - 1];
                    sprKuang.spriteName = CardUtils.getQualityBoxName(_data.quality);
                    break;
                case MasterGrowthType.ArtifactStrength:
                    setObjActive(true);
                    // Artifacts show their level in the refine label rather than the level label.
                    // setObjActive(true) turns the refine frame on, and it is then hidden again
                    // below, so only the label stays visible.
                    lblLevel.gameObject.SetActive(false);
                    ParameterDef.SetItemAtlasAndIcon(sprIcon, _data.sprIconName, false);
                    lblJingLianLv.text = _data.level.ToString();
                    jinglianKuang.SetActive(false);
                    sprDi.spriteName = GameData.m_BgQuality[_data.quality - 1];
                    sprKuang.spriteName = CardUtils.getQualityBoxName(_data.quality);
                    break;
                case MasterGrowthType.ArtifactUpStar:
                    setObjActive(true);
                    lblLevel.gameObject.SetActive(false);
                    ParameterDef.SetItemAtlasAndIcon(sprIcon, _data.sprIconName, false);
                    lblJingLianLv.text = _data.level.ToString();
                    jinglianKuang.SetActive(false);
                    sprDi.spriteName = GameData.m_BgQuality[_data.quality - 1];
                    sprKuang.spriteName = CardUtils.getQualityBoxName(_data.quality);
                    break;
            }
            
            // Star count 3 turns on StarClone0 to StarClone2 and turns off 3 to 5; any count of 6
            // or more shows all six, and 0 or less shows none.
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(i < _data.stars);
            }
            lblprogress.text = _data.nowProgress + "/" + _data.nextProgress;
            // A target of 0 sets the bar to empty instead of dividing by zero, though the label
            // still reads "now/0". Otherwise 3 of 4 gives 0.75.
            if(_data.nextProgress==0)
            {
                mSlider.value = 0;
            }
            else
            {
                mSlider.value = (float)_data.nowProgress / (float)_data.nextProgress;
            }
        }

        private void setObjActive(bool b)
        {
            jinglianKuang.SetActive(b);
            lblJingLianLv.gameObject.SetActive(b);
        }

        public void setActive(bool b)
        {
            mObj.SetActive(b);
        }

        private void Onclick(GameObject go)
        {
            // Only the two equipment types need a selected equipment; all other types go straight
            // to the callback.
            if(DataManager.getMasterGrowthData().showType == MasterGrowthType.EquipStrength||
                DataManager.getMasterGrowthData().showType == MasterGrowthType.EquipUpStar)
            {
                // Id 0 means there is no equipment, so the click is dropped and the callback does
                // not run.
                if(_itemShowData.equipid==0)
                {
                    return;
                }
                // Equip strength data is loaded for this equipment before the callback, so
                // whatever the callback opens reads the clicked item.
                DataManager.getEquipStrengthData().InitData(_itemShowData.equipid);
            }
            clickDo();
        }

    }

}
