/*
 * Draws one expedition hero slot and forwards taps on it. InitData is the entry point: it stores
 * the card and callback, fills stars, head, level and the health and mana bars from the player's
 * expedition records, sets the fallen flag, and attaches OnClickCard. OnClickCard passes the slot
 * object, id, fallen flag and IsBattle to the stored callback. The id field is never assigned in
 * this class, so it holds whatever the caller sets.
 */
using UnityEngine;
using Client.Data;
using Net.Data;
using UI;
using System.Collections.Generic;
using Card = Client.Data.Card;

namespace UI
{
	/// <summary>
	/// Expedition slot for one hero: frame, head, level, stars, health and mana; a null card shows
	/// an empty slot.
	/// </summary>
	public class CrusadeGridItem : MonoBehaviour
	{
		/// <summary>
		/// Invoked only from OnClickCard, and only while a card is present.
		/// </summary>
		public ClickDelegate OnClickDefine;
		public Card Card;
		public int id;
		public bool IsBattle;
		/// <summary>
		/// Written only by InitData from the health ratio, so it reflects the last filled InitData
		/// call.
		/// </summary>
		private bool Isdead = false;

		private List<GameObject> m_starLst = new List<GameObject>();

		public void InitData(Card pCard, ClickDelegate onClick)
		{
			OnClickDefine = onClick;
			// Must be assigned before SetStars and SetHead, which read Card to decide star
			// visibility and whether ProIcon is shown.
			Card = pCard;
			if (pCard != null)
			{
				PanelTools.FindChild(gameObject, "Hp").SetActive(true);
				PanelTools.FindChild(gameObject, "Mp").SetActive(true);
				PanelTools.FindChild(gameObject, "Level").SetActive(true);
				SetStars(Card.card.Star);
				SetHead(pCard.GetCard2DFigurelName(), pCard.card.Quality, pCard.data.CardProf, false);
				PanelTools.Find(gameObject, "Level/lvLbl").GetComponent<UILabel>().text = pCard.card.Level.ToString();
				float hpValue = 0;
				if (Singleton<UserData>.me.player.Expd.CardsInfo.ContainsKey(pCard.card.Id))
				{
					ExpdCardsInfo info = Singleton<UserData>.me.player.Expd.CardsInfo[pCard.card.Id];
					// Health is saved health over the hero's full health; a hero not in the
					// expedition records counts as full.
					hpValue = (float)info.Hp / (float)pCard.data.FinalHp;
					PanelTools.FindChild(gameObject, "Hp").GetComponent<UISlider>().value = hpValue;
					// Mana is stored on a 0..1000 scale; e.g. 250 fills the bar to 0.25.
					float mpValue = (info.Mp / 1000.0f);
					PanelTools.FindChild(gameObject, "Mp").GetComponent<UISlider>().value = mpValue;
				}
				else 
				{
					hpValue = 1.0f;
					PanelTools.FindChild(gameObject, "Hp").GetComponent<UISlider>().value = hpValue;
					// A hero without an expedition record starts with an empty mana bar.
					float mpValue = (0 / 1000.0f);
					PanelTools.FindChild(gameObject, "Mp").GetComponent<UISlider>().value = mpValue;
				}
				GameObject sprite = PanelTools.FindChild(gameObject, "ZhenWang");
				// Zero health marks the hero as fallen; the flag is passed to the click handler.
				if (hpValue == 0)
				{
					Isdead = true;
					if (sprite != null)
					{
						// ZhenWang is treated as optional here, so a missing child is skipped.
						sprite.SetActive(true);
					}
					PanelTools.FindChild(gameObject, "Hp").SetActive(false);
					PanelTools.FindChild(gameObject, "Mp").SetActive(false);
					
				}
				else
				{
					Isdead = false;
					if (sprite != null)
					{
						sprite.SetActive(false);
					}
				}
				// The handler is attached only for filled slots; a slot later emptied keeps it,
				// but OnClickCard then finds Card null and does nothing.
				UIEventListener.Get(gameObject).onClick = OnClickCard;
			}
			else
			{
				PanelTools.FindChild(gameObject, "Hp").SetActive(false);
				PanelTools.FindChild(gameObject, "Mp").SetActive(false);
				PanelTools.FindChild(gameObject, "Level").SetActive(false);
				// Empty slots also clear IsBattle and hide the head mask.
				SetFlag(false);
			}
		}

		private void OnClickCard(GameObject go)
		{
			// Empty slots ignore taps.
			if (this.OnClickDefine != null && Card != null)
			{
				OnClickDefine(gameObject, id, Isdead, this.IsBattle);
			}
		}

		public void SetFlag(bool flag)
		{
			this.IsBattle = flag;
			PanelTools.Find(gameObject, "tipsIcon/MaskHead").SetActive(flag);
		}

		/// <summary>
		/// Only toggles the sprite; Isdead is unchanged, so taps still report the value from the
		/// last InitData.
		/// </summary>
		public void SetDeadFlag(bool flag)
		{	
			PanelTools.FindChild(gameObject, "ZhenWang").SetActive(flag);
		}

		public void  SetHead(string id, int quality, int cardpro, bool s)
		{
			PanelTools.FindChild(gameObject, "Sprite").GetComponent<UISprite>().spriteName = CardUtils.getQualityBoxName(quality);
			ParameterDef.SetHeadAtlasAndIcon(PanelTools.FindChild(gameObject, "ItemHead").GetComponent<UISprite>(), id);

			GameObject DiTu = PanelTools.FindChild(gameObject, "DiTu");
			// When s is true the DiTu backdrop is hidden, otherwise shown.
			if (s == true)
			{
				DiTu.SetActive(false);
			}
			else
			{
				DiTu.SetActive(true);
			}
			setProIcon(quality);
		}

		void setProIcon(int quality)
		{
			if(quality==-1)
			{
				PanelTools.FindChild(gameObject,"ProIcon").SetActive(false);
			}
			// Without a card, ProIcon keeps its earlier visibility unless quality is -1.
			if (Card == null)
				return;
			PanelTools.FindChild(gameObject,"ProIcon").SetActive(true);
			int n = 0;
			if (quality>=1 && quality<2)
			{
				n = -1;
			}
			else if (quality>=2 && quality<4)
			{
				n=0;
			}
			else if(quality>=4 && quality<7)
			{
				n=1;
			} 
			else if(quality>=7 && quality <11)
			{
				n = 2;
			}
			else if(quality>=11)
			{
				n = 11;
			}
		}

		/// <summary>
		/// Has the same effect as SetFlag.
		/// </summary>
		public void SetCLickBattle(bool b)
		{
			this.IsBattle = b;
			PanelTools.Find(gameObject, "tipsIcon/MaskHead").SetActive(b);
		}

		public void  SetStars(int num)
		{
			// Type 2 cards show no stars.
			if (Card != null && Card.card.Type == 2)
			{
				PanelTools.Find(gameObject, "Stars").SetActive(false);
				return;
			}

			PanelTools.Find(gameObject, "Stars").SetActive(true);

			// Rebuilt on every call, so the list always holds exactly the six Star children in
			// order.
			m_starLst.Clear();
			// Expects children Star0..Star5 under "Stars".
			for (int i = 0; i < 6; i++)
			{
				m_starLst.Add(PanelTools.Find(gameObject, "Stars/Star" + i));
			}

			CardUtils.CardStarView(m_starLst, num, PanelTools.FindChild(gameObject, "Stars"), new Vector3(-45, -45, 0), 0, 20);
		}
	} 
}
