/*
 * Holds references to NGUI UIAtlas assets so that other code can reach them through one component
 * instance. Nothing here assigns the public fields, so they are set in the inspector or elsewhere.
 * Many atlases come as a pair, with the Grey version declared right after its colored counterpart.
 */
using UnityEngine;

public class AtlasAllPrefab : MonoBehaviour {

	public UIAtlas atlasSkill;
	public UIAtlas atlasSkillGrey;
	public UIAtlas atlasCardhead;
	public UIAtlas atlasCardheadGrey;
	public UIAtlas atlasTrial;
	public UIAtlas atlasTrialGrey;
	public UIAtlas atlasGodAnimal;
	public UIAtlas atlasGodAnimalGrey;
	public UIAtlas atlasMain;
	public UIAtlas atlasMainGrey;
	public UIAtlas atlasCommon;
	public UIAtlas atlasCommonGrey;
	public UIAtlas atlasItems;
	public UIAtlas atlasItemsGrey;
	public UIAtlas atlasWord2;	//words
	public UIAtlas atlasIcon;		//物品 icon
	public UIAtlas atlasIconGrey;
	public UIAtlas atlasAdventure;
	public UIAtlas atlasAdventureGrey;
	public UIAtlas atlasBasic;
	public UIAtlas atlasBasicGrey;
	public UIAtlas atlasIcon2;
	public UIAtlas atlasSkill2;
	public UIAtlas atlasSkillGrey2;
	public UIAtlas atlasBattle;
	public UIAtlas atlasHead2;
	public UIAtlas atlasHeadGrey2;
	public UIAtlas atlasItems2;
	public UIAtlas atlasItemsGrey2;
	public UIAtlas atlasTalent;
    public UIAtlas atlasItems3;
    public UIAtlas atlasItems4;
    //mine
    public UIAtlas atlasMine;
    public UIAtlas huodong;
    public UIAtlas huodong2;

    public UIAtlas TitleBg;
}
