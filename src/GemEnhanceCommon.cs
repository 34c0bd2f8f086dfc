/*
 * Drives the gem enhancement view for the gem in GemData._detailData. UpdateUi redraws the icon,
 * the before and after level and property values, and the costs of one enhancement and of a batch
 * of up to five. Both buttons call OnOneClick, which checks the resources captured by UpdateCoin
 * and either opens a gain panel or sends the enhance request. OnOneClick records the starting
 * level and requested count, which ShowUpPro later compares with the stone's new level to choose
 * the result text. Costs are read back from the labels, so UpdateCoin has to run before a click.
 */
using Client.Data;
using UI;
using UnityEngine;

public class GemEnhanceCommon : UiCommon
{
	private UISprite sprIcon;

	private UILabel lblName;

	private UILabel lblLevel;

	private UISprite sprKuang;

	private UISprite mDi;

	private UILabel lblProBefore;

	private UILabel lblProAfter;

	private UILabel lblBeforeLevel;

	private UILabel lblAfterLevel;

	private UILabel lblCoinOne;

	private UILabel lblEnegeOne;

	private UILabel lblCoinTen;

	private UILabel lblEnegeTen;

	private UILabel lblTimes;

	private UILabel enhanceOneTims;

	private GameObject maxTiShi;

	/// <summary>
	/// Particle systems under Talen/IconEffectBg, recolored by updateEffectColor to match
	/// BreakLevel.
	/// </summary>
	private ParticleSystem[] particle;

	private ParticleSystem effect;

	private UILabel lbltext;

	private UILabel lblproTiSHi;

	private GameObject baojiObj;

	private GameObject baojiTip;

	private UISprite costItemSpt1;

	private UISprite costItemSpt2;

	private UITweener tween;

	private GemStone gemStoneData;

	private GameObject putOffBtn;

	private GameObject exchangeBtn;

	private UISprite bfIcon;

	private UISprite afIcon;

	private UISprite bfPoint;

	private UISprite afPoint;

	private UISprite bfEffect;

	private UISprite afEffect;

	private UISprite bfTalent;

	private UISprite afTalent;

	private UILabel bfEnhanceLV;

	private UILabel afEnhanceLv;

	private GemStoneData m_gemData;

	private GemEnhanceProperData propData;

	/// <summary>
	/// Property value shown as the before value by the latest UpdateProperty; ShowUpPro subtracts
	/// it to show the gain.
	/// </summary>
	private int lastValue;

	/// <summary>
	/// Batch size for the second button, 1 to 5, set by UpdateCoin.
	/// </summary>
	private int _times;

	/// <summary>
	/// Energy item and coin amounts captured by UpdateCoin; OnOneClick compares costs against
	/// these, not against fresh values.
	/// </summary>
	private long haveEnege;

	private long haveCoin;

	private int enegeId;

	/// <summary>
	/// beforeLevel and strTimes are set when a request is sent and read by ShowUpPro.
	/// </summary>
	private int beforeLevel;

	private int strTimes;

	/// <summary>
	/// Summed energy (index 0) and coin (index 1) costs for the batch.
	/// </summary>
	private int[] fiveCoins = new int[2];

	public GemStoneData GemData
	{
		get
		{
			if (this.m_gemData == null)
			{
				this.m_gemData = DataMgr.DataManager.getGemData();
			}
			return this.m_gemData;
		}
	}

	public override void Init()
	{
		base.Init();
		this.particle = PanelTools.Find(base.gameObject, "Talen/IconEffectBg").GetComponentsInChildren<ParticleSystem>();
		GameObject gameObject = PanelTools.Find(base.gameObject, "Talen");
		// The enhance effect is created once under Talen, centred and kept hidden until
		// PlayStrengthEffect toggles it.
		GameObject effectObject = PanelTools.AddChild(gameObject, (Resources.Load("UIPrefab/UiCard/UI_Effect_QiangHua") as GameObject));
		this.effect = effectObject.GetComponentInChildren<ParticleSystem>();
		effectObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.effect.gameObject.SetActive(false);
		this.sprIcon = PanelTools.Find<UISprite>(base.gameObject, "Talen/ItemIcon/Icon");
		this.sprKuang = PanelTools.Find<UISprite>(base.gameObject, "Talen/ItemIcon/IconBianKuang");
		this.mDi = PanelTools.Find<UISprite>(base.gameObject, "Talen/ItemIcon/Sprite");
		this.lblName = PanelTools.Find<UILabel>(base.gameObject, "Talen/TalentName");
		this.lblLevel = PanelTools.Find<UILabel>(base.gameObject, "Talen/DengJi");
		this.lbltext = PanelTools.Find<UILabel>(base.gameObject, "QiangHuaChengGong/QiangHuaCiShu/Label");
		this.lblproTiSHi = PanelTools.Find<UILabel>(base.gameObject, "QiangHuaChengGong/ShuXing/Label");
		this.baojiObj = PanelTools.Find(base.gameObject, "QiangHuaChengGong/BaoJi");
		this.lblProBefore = PanelTools.Find<UILabel>(base.gameObject, "Before/ShuXing1");
		this.lblBeforeLevel = PanelTools.Find<UILabel>(base.gameObject, "Before/DengJi");
		this.baojiTip = PanelTools.Find(base.gameObject, "QiangHuaChengGong");
		this.lblProAfter = PanelTools.Find<UILabel>(base.gameObject, "After/ShuXing1");
		this.lblAfterLevel = PanelTools.Find<UILabel>(base.gameObject, "After/DengJi");
		this.tween = this.baojiTip.GetComponent<UITweener>();
		this.costItemSpt1 = PanelTools.Find<UISprite>(base.gameObject, "QiangHua1/NengLiang/Sprite");
		this.costItemSpt2 = PanelTools.Find<UISprite>(base.gameObject, "QiangHua5/NengLiang/Sprite");
		this.lblCoinOne = PanelTools.Find<UILabel>(base.gameObject, "QiangHua1/Gold/Num");
		this.lblEnegeOne = PanelTools.Find<UILabel>(base.gameObject, "QiangHua1/NengLiang/Num");
		this.lblCoinTen = PanelTools.Find<UILabel>(base.gameObject, "QiangHua5/Gold/Num");
		this.lblEnegeTen = PanelTools.Find<UILabel>(base.gameObject, "QiangHua5/NengLiang/Num");
		// Both buttons share OnOneClick, which tells them apart by the GameObject name.
		UIEventListener.Get(PanelTools.Find(base.gameObject, "QiangHua1/QiangHua1Button")).onClick = new UIEventListener.VoidDelegate(this.OnOneClick);
		UIEventListener.Get(PanelTools.Find(base.gameObject, "QiangHua5/QiangHua5Button")).onClick = new UIEventListener.VoidDelegate(this.OnOneClick);
		this.lblTimes = PanelTools.Find<UILabel>(base.gameObject, "QiangHua5/QiangHua5Button/Label");
		this.enhanceOneTims = PanelTools.Find<UILabel>(base.gameObject, "QiangHua1/QiangHua1Button/Label");
		this.maxTiShi = PanelTools.FindChild(base.gameObject, "Max");
		this.tween.onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.TweenFinish)));
		this.bfIcon = PanelTools.Find<UISprite>(base.gameObject, "Before/ItemIcon/Icon");
		this.afIcon = PanelTools.Find<UISprite>(base.gameObject, "After/ItemIcon/Icon");
		this.bfPoint = PanelTools.Find<UISprite>(base.gameObject, "Before/ItemIcon/IconBianKuang");
		this.afPoint = PanelTools.Find<UISprite>(base.gameObject, "After/ItemIcon/IconBianKuang");
		this.bfEffect = PanelTools.Find<UISprite>(base.gameObject, "Before/ItemIcon/Base");
		this.afEffect = PanelTools.Find<UISprite>(base.gameObject, "After/ItemIcon/Base");
		this.bfTalent = PanelTools.Find<UISprite>(base.gameObject, "Before/ItemIcon/ZiZhi");
		this.afTalent = PanelTools.Find<UISprite>(base.gameObject, "After/ItemIcon/ZiZhi");
		this.bfEnhanceLV = PanelTools.Find<UILabel>(base.gameObject, "Before/ItemIcon/Lv");
		this.afEnhanceLv = PanelTools.Find<UILabel>(base.gameObject, "After/ItemIcon/Lv");
		this.baojiTip.SetActive(false);
	}

	private void TweenFinish()
	{
		this.baojiTip.SetActive(false);
	}

	public override void UpdateUi()
	{
		this.gemStoneData = GemData._detailData;
		this.UpdateIcon();
	}

	private void UpdateNewItem()
	{
		// Before and after icons share every sprite; only the level labels differ, the after one
		// showing EnhanceLevel + 1.
		this.afIcon.spriteName = (this.bfIcon.spriteName = this.gemStoneData.item.Icon);
		this.afPoint.spriteName = (this.bfPoint.spriteName = CardUtils.getGemStoneQualityPoint(this.gemStoneData.gemStone.BreakLevel));
		this.afEffect.spriteName = (this.bfEffect.spriteName = CardUtils.GetGemEffectName(this.gemStoneData.gemStone.BreakLevel));
		this.afTalent.spriteName = (this.bfTalent.spriteName = Utils.GemStoneTalent(this.gemStoneData.gemStone.Quality));
		this.bfEnhanceLV.text = this.gemStoneData.gemStone.EnhanceLevel.ToString();
		this.afEnhanceLv.text = (this.gemStoneData.gemStone.EnhanceLevel + 1).ToString();
	}

	private void UpdateIcon()
	{
		int breakLevel = this.gemStoneData.gemStone.BreakLevel;
		this.sprIcon.spriteName = this.gemStoneData.item.Icon;
		this.sprKuang.spriteName = CardUtils.getGemStoneQualityPoint(this.gemStoneData.gemStone.BreakLevel);
		this.mDi.spriteName = CardUtils.GetQulityToDiName(breakLevel);
		this.lblName.text = this.gemStoneData.item.Name;
		Singleton<UiCardData>.me.GetColorsByQuality(breakLevel, this.lblName);
		int enhanceLevel = this.gemStoneData.gemStone.EnhanceLevel;
		int maxEnhanceLevel = GemData.GetMaxEnhanceLevel();
		// Shows e.g. 3/20 for enhance level 3 of a maximum 20.
		this.lblLevel.text = enhanceLevel + "/" + maxEnhanceLevel;
		this.UpdateNewItem();
		this.updateEffectColor(breakLevel);
		this.UpdateProperty(enhanceLevel);
		// Costs start at the next level, and the batch size is bounded by the levels left before
		// the maximum.
		this.UpdateCoin(enhanceLevel + 1, maxEnhanceLevel - enhanceLevel, this.gemStoneData.gemStone.Quality);
	}

	private void UpdateProperty(int lv)
	{
		this.lblBeforeLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1249), lv);
		this.ResetBFValue();
		// Property data is keyed by item id. The after value adds the next level's PropertyArray
		// entry to the current total: with a current value of 40 and an entry of 6 for level lv +
		// 1, the labels show 40 and 46.
		this.propData = Singleton<Table<GemEnhanceProperData>>.me.GetById(this.gemStoneData.item.Id);
		int enhanceValue = GemData.GetEnhanceValue(this.propData, lv);
		this.lblProBefore.text = this.GetProTypeDesc(this.propData.PropertyType, enhanceValue);
		this.lastValue = enhanceValue;
		this.lblAfterLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1249), lv + 1);
		int nextProperValue = this.GetNextProperValue(this.propData, lv + 1);
		this.lblProAfter.text = this.GetProTypeDesc(this.propData.PropertyType, enhanceValue + nextProperValue);
	}

	private string GetProTypeDesc(int type, int value)
	{
		string proTypeDesc = Utils.GetProTypeDesc((ENUM_EQUIPATT)type);
		// Joins the property type description, the Name1463 string and the number.
		return proTypeDesc + Singleton<StringManager>.me.GetById(StringIndex.Name1463) + value;
	}

	private int GetNextProperValue(GemEnhanceProperData propData, int nextLv)
	{
		return propData.PropertyArray[GemData.GetEnhacnIndex(nextLv)];
	}

	private void updateEffectColor(int index)
	{
		Color colorValue = DataMgr.DataManager.getUiCardAdvancedData().getColorValue(index);
		for (int i = 0; i < this.particle.Length; i++)
		{
			ParticleSystem particleSystem = this.particle[i];
			// Each system is stopped, given the new start color through its main module, and
			// played again.
			particleSystem.Stop();
			ParticleSystem.MainModule mainModule = particleSystem.main;
			mainModule.startColor = colorValue;
			particleSystem.Play();
		}
	}

	public void UpdateCoin(int lv, int times, int quality)
	{
		// Cost row id is quality * 1000 + lv, e.g. quality 3 at next level 12 gives 3012; without
		// a row the method returns and leaves the previous labels and amounts in place.
		int id = quality * 1000 + lv;
		GemEnhanceCostData costData = Singleton<Table<GemEnhanceCostData>>.me.GetById(id);
		if (costData == null)
		{
			return;
		}
		this.enegeId = costData.Item1;
		this.haveEnege = (long)Singleton<UiBagData>.me.GetDrugCountById(costData.Item1);
		this.haveCoin = Singleton<UserData>.me.player.Coin;
		// GetCostCoin returns the energy cost at index 0 and the coin cost at index 1; each label
		// turns green when the held amount covers it and red otherwise.
		int[] costCoin = GemData.GetCostCoin(lv, quality);
		this.lblEnegeOne.text = costCoin[0].ToString();
		this.lblEnegeOne.color = ((long)costCoin[0] <= this.haveEnege) ? Color.green : Color.red;
		this.lblCoinOne.text = costCoin[1].ToString();
		this.lblCoinOne.color = ((long)costCoin[1] <= this.haveCoin) ? Color.green : Color.red;
		// Batch size is the remaining level count capped at 5, and also 5 when nothing remains: 3
		// left gives 3, 8 left gives 5, 0 left gives 5.
		if (times >= 5 || times <= 0)
		{
			times = 5;
		}
		this._times = times;
		this.fiveCoins[0] = 0;
		this.fiveCoins[1] = 0;
		// Sums per-level costs for levels lv to lv + _times - 1; with lv 12 and 3 times, that is
		// levels 12, 13 and 14.
		for (int i = 0; i < this._times; i++)
		{
			this.fiveCoins[0] += GemData.GetCostCoin(lv + i, quality)[0];
			this.fiveCoins[1] += GemData.GetCostCoin(lv + i, quality)[1];
		}
		this.lblEnegeTen.text = this.fiveCoins[0].ToString();
		this.lblEnegeTen.color = ((long)this.fiveCoins[0] <= this.haveEnege) ? Color.green : Color.red;
		this.lblCoinTen.text = this.fiveCoins[1].ToString();
		this.lblCoinTen.color = ((long)this.fiveCoins[1] <= this.haveCoin) ? Color.green : Color.red;
		this.lblTimes.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1250), this._times);
		this.enhanceOneTims.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1250), 1);
		// The cost icon comes from GemData.enhanceData.Item1, not from the cost row found above.
		ItemData costItem = Singleton<Table<ItemData>>.me.GetById(GemData.enhanceData.Item1);
		this.costItemSpt1.spriteName = costItem.Icon;
		this.costItemSpt2.spriteName = costItem.Icon;
	}

	public void OnOneClick(GameObject go)
	{
		int times = 1;
		if (go != null && go.name == "QiangHua5Button")
		{
			// Only the batch button uses _times; any other sender, including null, enhances once.
			times = this._times;
		}
		this.beforeLevel = this.gemStoneData.gemStone.EnhanceLevel;
		if (times == 1)
		{
			// Energy is checked before coin. An energy shortage opens the gain panel for the
			// energy item with the amount needed, a coin shortage calls ShowGainPanel(1, 1), and
			// no request is sent in either case.
			if ((long)int.Parse(this.lblEnegeOne.text) > this.haveEnege)
			{
				this.GetWay(this.enegeId, int.Parse(this.lblEnegeOne.text));
				return;
			}
			if ((long)int.Parse(this.lblCoinOne.text) > this.haveCoin)
			{
				PanelManage.me.ShowGainPanel(1, 1L);
				return;
			}
		}
		else
		{
			if ((long)int.Parse(this.lblEnegeTen.text) > this.haveEnege)
			{
				this.GetWay(this.enegeId, int.Parse(this.lblEnegeTen.text));
				return;
			}
			if ((long)int.Parse(this.lblCoinTen.text) > this.haveCoin)
			{
				PanelManage.me.ShowGainPanel(1, 1L);
				return;
			}
		}
		// Stored so ShowUpPro can compare the level gained with the count requested.
		this.strTimes = times;
		this.GemData.SendEnhanceMsg(this.gemStoneData.gemStone.Id, times);
	}

	private void GetWay(int itemid, int needCount)
	{
		DataMgr.DataManager.getInstaceDescData().isCanSweep = true;
		UIHeroGain panel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
		panel.m_GainTypeNum = 1;
		DataMgr.DataManager.getGainData().SetType(PanelFromType.Bag);
		Singleton<UiCardData>.me.__itemId = itemid;
		// Besides the item id, the needed count is stored in UiCardData for the gain panel.
		Singleton<UiCardData>.me.__ItemNeedCout = needCount;
		panel.m_GainItemId = itemid;
		Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel, null, true);
	}

	public void PlayStrengthEffect()
	{
		// Toggled off then on so the effect object is re-enabled on each call even when already
		// active.
		this.effect.gameObject.SetActive(false);
		this.effect.gameObject.SetActive(true);
		this.ShowUpPro();
	}

	private void ShowUpPro()
	{
		this.baojiTip.SetActive(true);
		this.baojiObj.SetActive(false);
		this.tween.ResetToBegin();
		this.tween.PlayForward();
		int enhanceLevel = this.gemStoneData.gemStone.EnhanceLevel;
		// Gained levels equal to the request show Name1318 for a single enhancement or Name1319
		// with the count for a batch. Gaining more shows baojiObj and both counts: requesting 5
		// from level 10 and reaching 17 formats 7 and 2. With fewer levels than requested neither
		// branch runs and lbltext keeps its previous text.
		if (enhanceLevel - this.beforeLevel == this.strTimes)
		{
			if (this.strTimes == 1)
			{
				this.lbltext.text = Singleton<StringManager>.me.GetById(StringIndex.Name1318);
			}
			else
			{
				this.baojiObj.SetActive(false);
				this.lbltext.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1319), this.strTimes);
			}
		}
		if (enhanceLevel - this.beforeLevel - this.strTimes >= 1)
		{
			this.baojiObj.SetActive(true);
			this.lbltext.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1319), enhanceLevel - this.beforeLevel) + string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1320), enhanceLevel - this.beforeLevel - this.strTimes);
		}
		// The property tip shows the gain over lastValue, e.g. 46 - 40 = 6.
		if (this.propData != null)
		{
			int enhanceValue = GemData.GetEnhanceValue(this.propData, enhanceLevel);
			this.lblproTiSHi.text = this.GetProTypeDesc(this.propData.PropertyType, enhanceValue - this.lastValue);
		}
	}

	public void ResetBFValue()
	{
	}

	public override void Hide()
	{
		base.Hide();
	}
}
