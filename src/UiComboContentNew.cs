/*
 * Plays an effect for up to two combos at once. ShowEffect fills either the F or the O set of side
 * sprites, depending on isFirst, and shows that set; when isFirst is true it also pauses battle
 * playback. Update polls three timers: at 1 s it moves endpos to the target role's HP bar and aims
 * the middle icons there, at 1.3 s it hides the side set and plays the middle icons, and at 2.1 s
 * it resumes playback and hides them. A null ComboData leaves its sprites hidden with empty names.
 */
using UnityEngine;
using BattleClient;

public class UiComboContentNew : MonoBehaviour 
{
	public UISprite spriteLeftF;
	public UISprite spriteRightF;
	public UISprite spriteLeftF2;
	public UISprite spriteRightF2;
	
	public GameObject objComboF;
	public GameObject objEffectF;

	public UISprite spriteLeftO;
	public UISprite spriteRightO;
	public UISprite spriteLeftO2;
	public UISprite spriteRightO2;

	public GameObject objComboO;
	public GameObject objEffectO;
	
	public UISprite spriteMid;
	public UISprite spriteMid2;
	
	/// <summary>
	/// These flags carry ShowEffect's arguments to Update.
	/// </summary>
	bool isCombo1 = false;
	bool isCombo2 = false;
	bool isFirst = false;
	public GameObject endpos;
	/// <summary>
	/// Update reads this role's HP bar position at the 1 s tick, so it must be set by then.
	/// </summary>
	ClientRole endrole = null;
	TimePoint timeToShowMidPic = new TimePoint();
	TimePoint timeToHideEffect = new TimePoint();
	TimePoint timeToPlayEnd = new TimePoint();

	public void ShowEffect(ComboData data1, ComboData data2, ClientRole role, bool isFirst)
	{
		isCombo1 = data1 != null;
		isCombo2 = data2 != null;
		this.isFirst = isFirst;
		
		if(isFirst)
		{
			// This pause is paired with the Play call at the 2.1 s tick.
			Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Pause);
		}

		endrole = role;
		timeToShowMidPic.Reset(1.0f);
		timeToHideEffect.Reset(1.3f);
		timeToPlayEnd.Reset(2.1f);

		spriteMid.spriteName = isCombo1 ? "Buff2/" + data1.CIcon : string.Empty;
		spriteMid.gameObject.SetActive(false);
		// Middle icons start hidden at the local origin until the 1 s tick.
		spriteMid.gameObject.transform.localPosition = Vector3.zero;
		spriteMid2.spriteName = isCombo2 ? "Buff2/" + data2.CIcon : string.Empty;
		spriteMid2.gameObject.SetActive(false);
		spriteMid2.gameObject.transform.localPosition = Vector3.zero;
		if(isFirst)
		{

			spriteLeftF.gameObject.SetActive(isCombo1);
			spriteRightF.gameObject.SetActive(isCombo1);
			spriteLeftF2.gameObject.SetActive(isCombo2);
			spriteRightF2.gameObject.SetActive(isCombo2);
			
			spriteLeftF.spriteName = isCombo1 ? "Buff2/" + data1.AIcon : string.Empty;
			spriteRightF.spriteName = isCombo1 ? "Buff2/" + data1.BIcon : string.Empty;
			spriteLeftF2.spriteName = isCombo2 ? "Buff2/" + data2.AIcon : string.Empty;
			spriteRightF2.spriteName = isCombo2 ? "Buff2/" + data2.BIcon : string.Empty;
			
			// The pauseparticle component is added for the duration of the effect and destroyed at
			// the 1.3 s tick.
			objEffectF.AddComponent<pauseparticle>();

			objComboF.SetActive(true);
		}
		else
		{

			spriteLeftO.gameObject.SetActive(isCombo1);
			spriteRightO.gameObject.SetActive(isCombo1);
			spriteLeftO2.gameObject.SetActive(isCombo2);
			spriteRightO2.gameObject.SetActive(isCombo2);
			
			spriteLeftO.spriteName = isCombo1 ? "Buff2/" + data1.AIcon : string.Empty;
			spriteRightO.spriteName = isCombo1 ? "Buff2/" + data1.BIcon : string.Empty;
			spriteLeftO2.spriteName = isCombo2 ? "Buff2/" + data2.AIcon : string.Empty;
			spriteRightO2.spriteName = isCombo2 ? "Buff2/" + data2.BIcon : string.Empty;
			
			objEffectO.AddComponent<pauseparticle>();
			
			objComboO.SetActive(true);
		}
	}
	
	void Update()
	{
		if (timeToShowMidPic.TryReal())
		{
			// The tween target is endpos's local position raised by 30 on y, which places it just
			// above the HP bar.
			endpos.transform.position = endrole.GetHpBarPostion();

			if(isCombo1)
			{
				spriteMid.gameObject.SetActive(true);
				spriteMid.GetComponent<TweenPosition>().ResetToBeginning();
				spriteMid.GetComponent<TweenAlpha>().ResetToBeginning();
				spriteMid.GetComponent<TweenScale>().ResetToBeginning();
				spriteMid.GetComponent<TweenPosition>().to = endpos.transform.localPosition + new Vector3(0f, 30f, 0f);
			}
			if(isCombo2)
			{
				spriteMid2.gameObject.SetActive(true);
				spriteMid2.GetComponent<TweenPosition>().ResetToBeginning();
				spriteMid2.GetComponent<TweenAlpha>().ResetToBeginning();
				spriteMid2.GetComponent<TweenScale>().ResetToBeginning();
				spriteMid2.GetComponent<TweenPosition>().to = endpos.transform.localPosition + new Vector3(0f, 30f, 0f);
			}
		}
		
		// The middle icons, shown 0.3 s earlier, start moving here as the side set hides.
		if (timeToHideEffect.TryReal())
		{
			if(isFirst)
			{
				GameObject.Destroy(objEffectF.GetComponent<pauseparticle>());
				objComboF.SetActive(false);
			}
			else
			{
				GameObject.Destroy(objEffectO.GetComponent<pauseparticle>());
				objComboO.SetActive(false);
			}

			if(isCombo1)
			{
				spriteMid.GetComponent<TweenPosition>().PlayForward();
				spriteMid.GetComponent<TweenAlpha>().PlayForward();
				spriteMid.GetComponent<TweenScale>().PlayForward();
			}
			
			if(isCombo2)
			{
				spriteMid2.GetComponent<TweenPosition>().PlayForward();
				spriteMid2.GetComponent<TweenAlpha>().PlayForward();
				spriteMid2.GetComponent<TweenScale>().PlayForward();
			}

		}
		
		if (timeToPlayEnd.TryReal())
		{
			// Playback is resumed here even when ShowEffect did not pause it.
			Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);
			spriteMid.gameObject.SetActive(false);
			spriteMid2.gameObject.SetActive(false);
		}
	}
}
