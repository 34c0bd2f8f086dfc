/*
 * Drives one battle role's portrait widget. Awake finds the child sprites, HP and MP sliders, fill
 * overlays and max-MP circle by path, and the public setters then update them from battle data.
 * SetHp and SetMp tween a bar down when its value drops but set it at once when it rises, toggling
 * the fill overlay to match. SetMp, ShowInDeque and SetMaxMpEffect share the max-MP circle and the
 * in-queue marker: the circle shows only while MP is full and the marker is hidden, and showing
 * the marker hides the circle and sets a mask on the role. Init and RoleDeath switch the icon
 * between its live and dead look.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiBattle_RoleIconClient : MonoBehaviour
{
	public class RoleIconData
	{
		public int quality = 0;

		public string strIcon;

		public int battlePos = 0;

		public int starCount = 0;
	};

	public int BattleRolePos
	{
		get;
		set;
	}

	/// <summary>
	/// Role shown by this icon; onShow, onShowInit and ShowInDeque read it, and ShowInDeque needs
	/// it set whenever the marker object exists.
	/// </summary>
	public BattleClient.ClientRole role;

	UISprite spQuality;
	UISprite spRoleIcon;
	UISlider slHp;
	UISlider slMp;

	GameObject objHp;
	GameObject objMp;
	GameObject objMpCircle;
	
	public List<GameObject> stars;

    public GameObject objIndeque;

    public int indexOfRoleIcon = 0;

	Transform[] movePaths = new Transform[2];

	void Awake()
	{
		spQuality = transform.Find( "Quality" ).GetComponent<UISprite>();
		spRoleIcon = transform.Find( "RoleIcon" ).GetComponent<UISprite>();
		slHp = transform.Find( "Hp" ).GetComponent<UISlider>();
		slMp = transform.Find( "Mp" ).GetComponent<UISlider>();

		objHp = transform.Find( "Hp/Overlay" ).gameObject;
		objMp = transform.Find( "Mp/Overlay" ).gameObject;
		objMpCircle = transform.Find( "MaxMp" ).gameObject;
        // A marker assigned in the inspector is kept; the InDeque child is looked up only when
        // none was assigned.
        if (objIndeque == null)
        {
            objIndeque = transform.Find("InDeque").gameObject;
        }

		movePaths[0] = transform.Find( "Path00" );
		movePaths[1] = transform.Find( "Path00/Path01" );

		slHp.value = 1.0f;
		slMp.value = 0.0f;
	}

	public void onShow()
	{
		// A dead role has its MP bar emptied and its queue marker cleared each time the icon is
		// shown.
		if( role != null && !role.isAlive )
		{
			SetMp( 0, (int)role.data.MaxMp );
            ShowInDeque(false);
		}
	}

    public void onShowInit()
    {
        if (role != null)
        {
            ShowInDeque(false);
        }
    }

	public void SetStars( int num )
	{
		// Lays the star objects out under the Stars child, starting from the offset (-28, -116).
		CardUtils.CardStarView(stars, num, UI.PanelTools.Find(gameObject, "Stars"), new Vector3(-28.0f, -116.0f, 0.0f), 1, 20);
	}

    public void ShowInDeque(bool isShow)
    {
        if (objIndeque != null)
        {
			NGUITools.SetActive(objIndeque, isShow);
			// Showing the marker hides the max-MP circle; hiding the marker leaves the circle as
			// it is.
			if ( isShow ) {
				SetMaxMpEffect (!isShow);
			}
			// The BigSkillInQueue mask on the role always follows the marker's visibility.
			if ( isShow ) {
				role.SetMask(BattleClient.RoleMask.BigSkillInQueue);
			} else {
				role.ClearMask(BattleClient.RoleMask.BigSkillInQueue);
			}
        }
    }

	public void SetQuality( int quality )
	{
		spQuality.spriteName = CardUtils.getQualityBoxName( quality );
	}
	
	public void SetRoleIcon( string role )
	{
		ParameterDef.SetHeadAtlasAndIcon(spRoleIcon, role);
	}
	
	public void SetHp( int hp, int maxHp )
	{
		// The 1.0f factor forces float division, so 30 of 200 gives 0.15 rather than 0.
		float per = 1.0f * hp / maxHp;
		float tweenTime = 0.5f;
		
		// A drop is tweened over 0.5 s. A ratio below 1% but above zero is raised to 0.01, so 1 of
		// 500 (0.002) tweens to 0.01 and a sliver stays visible. A rise first stops any running
		// tween so it cannot overwrite the new value.
		if( slHp.value > per )
		{
			TweenSliderValue.TweenToTargetValue( slHp.gameObject, (per < 0.01f && per != 0) ? 0.01f : per, tweenTime );
		}
		else
		{
			TweenSliderValue ts = slHp.GetComponent<TweenSliderValue>();
			if( ts != null )
			{
				ts.DisableTween();
			}
			
			slHp.value = per;
			
			// The overlay is synced only on this immediate path, not when the bar is tweened down.
			SetActiveHp();
		}
	}
	
	public void SetMp( int mp, int maxMp, bool canShowMaxMp = false )
	{
		float per = 1.0f * mp / maxMp;
		float tweenTime = 0.5f;
		
		if( slMp.value > per )
		{
			TweenSliderValue.TweenToTargetValue( slMp.gameObject, per, tweenTime );	
		}
		else
		{
			TweenSliderValue ts = slMp.GetComponent<TweenSliderValue>();
			if( ts != null )
			{
				ts.DisableTween();	
			}
			
			slMp.value = per;
			
			SetActiveMp();
		}
		
		// The circle needs three things at once: MP at or above max, the caller allowing it, and
		// the queue marker being hidden.
		if ( mp >= maxMp && canShowMaxMp && !objIndeque.activeSelf ) {
			SetMaxMpEffect(true);
		} else {
			SetMaxMpEffect(false);
		}

        // The marker is cleared whenever MP is below max or the circle is not allowed, so
        // RoleDeath's SetMp(0, maxMp) always clears it.
        if (mp < maxMp || !canShowMaxMp)
        {
            ShowInDeque(false);
        }
	}

	/// <summary>
	/// Hides the HP fill at zero or below; activeSelf is checked so SetActive runs only on a
	/// change.
	/// </summary>
	void SetActiveHp()
	{
		if( slHp.value <= 0 )
		{
			if( objHp.activeSelf  )
			{
				objHp.SetActive( false );
			}
		}
		else
		{
			if( !objHp.activeSelf  )
			{
				objHp.SetActive( true );
			}
		}
	}
	
	void SetActiveMp()
	{
		if( slMp.value <= 0 )
		{
			if( objMp.activeSelf  )
			{
				objMp.SetActive( false );
			}
		}
		else
		{
			if( !objMp.activeSelf  )
			{
				objMp.SetActive( true );
			}
		}
	}

	public void SetMaxMpEffect( bool show )
	{
        // The sound plays only on a change from hidden to shown, so repeated calls with full MP do
        // not replay it.
        if (objMpCircle.activeSelf != show)
        {
			NGUITools.SetActive( objMpCircle, show );

			if( show )
			{
				SingletonMonoBehaviour<AudioManager>.me.Play( "Audios/ui/U_0019", AudioManager.ChannelName.Sound, false, true );
			}
		}
	}

	/// <summary>
	/// Restores the live look: white tint, collider enabled, full HP, empty MP, with the overlays
	/// synced to those values.
	/// </summary>
	public void Init()
	{
		NGUITools.SetActive(objMpCircle, false);
		
		spRoleIcon.color = Color.white;
		spQuality.color = Color.white;

		BoxCollider bc = gameObject.GetComponent<BoxCollider>();
		if( bc != null )
		{
			bc.enabled = true;
		}
		
		slHp.value = 1.0f;
		slMp.value = 0.0f;
		
		SetActiveHp();
		SetActiveMp();
	}

	public void RoleDeath( int maxHp, int maxMp )
	{
		NGUITools.SetActive(objMpCircle, false);
		
		spRoleIcon.color = Color.gray;
		spQuality.color = Color.gray;
		
		// Both bars tween down to zero from their current values, and the MP call also clears the
		// queue marker.
		SetHp( 0, maxHp );
		SetMp( 0, maxMp );
		
		// The collider stays off until Init enables it again.
		BoxCollider bc = gameObject.GetComponent<BoxCollider>();
		if( bc != null )
		{
			bc.enabled = false;
		}
	}
}
