/*
 * A settings panel with a push section and a sound section, switched by two tab buttons. Push
 * toggles are stored as a comma-separated tag list in GameData.Ins.m_pushTag and saved to
 * PlayerPrefs under "pushTag". The music and sound flags are read from and saved to local bools.
 * Each toggle shows its state by mirroring its local x position and swapping the active state of
 * sibling Guan and Kai objects. The layout stays consistent only while every flip goes through
 * these handlers. initPanel flips the controls whose tag is absent or whose flag is false, so the
 * prefab layout stands for the enabled state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	public class UISystemSet:PanelBase
	{
		private const PanelID id = PanelID.UISystemSetPanel;
		private GameObject MusicGuan, MusicKai, SoundGuan, SoundKai, JpushGuan, JpushKai, musicButton, soundButton;
		GameObject _pushPanel, _soundPanel;
		GameObject _btnParent;
		string[] _arrPushTags;
		string _curTag;
		bool _ShowJpushStatus = true;

		public override PanelID GetPanelID()
		{
			return id;
		}

		public override string GetResPath()
		{
			return "UiSystemSet.prefab";
		}

		protected override void Initimp(List<GameObject> prefabs)
		{
			mIsCanEase = true;
			m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
			_pushPanel = PanelTools.FindChild(Root, "TuiSong");
			_soundPanel = PanelTools.FindChild(Root, "soundPanel");
			musicButton = PanelTools.Find(Root, "soundPanel/Music/MusicButton");
			soundButton = PanelTools.Find(Root, "soundPanel/Sound/SoundButton");
			UIEventListener.Get(musicButton).onClick = OnMusicClick;
			UIEventListener.Get(soundButton).onClick = OnSoundClick;

			UIEventListener.Get(PanelTools.Find(Root, "TuiSong/Pk/Button")).onClick = OnJpushClick;
			UIEventListener.Get(PanelTools.Find(Root, "TuiSong/TiLi/Button")).onClick = OnJpushClick;
			UIEventListener.Get(PanelTools.Find(Root, "TuiSong/Boss/Button")).onClick = OnJpushClick;
			UIEventListener.Get(PanelTools.Find(Root, "TuiSong/HangLu/Button")).onClick = OnJpushClick;
			UIEventListener.Get(PanelTools.Find(Root, "TuiSong/Shop/Button")).onClick = OnJpushClick;
			UIEventListener.Get(PanelTools.FindChild(Root, "TuiSongSheZhi")).onClick = OnOpenpushClick;
			UIEventListener.Get(PanelTools.FindChild(Root, "JiBenSheZhi")).onClick = OnOpenSoundClick;

			MusicGuan = PanelTools.Find(Root, "soundPanel/Music/Guan");
			MusicKai = PanelTools.Find(Root, "soundPanel/Music/Kai");
			SoundGuan = PanelTools.Find(Root, "soundPanel/Sound/Guan");
			SoundKai = PanelTools.Find(Root, "soundPanel/Sound/Kai");
			initPanel();
			SetVisible(false);


		}

		private void OnOpenpushClick (GameObject go)
		{
			_pushPanel.SetActive (true);
			_soundPanel.SetActive (false);
		}

		private  void OnOpenSoundClick (GameObject go)
		{
			_pushPanel.SetActive (false);
			_soundPanel.SetActive (true);
		}



		void initPanel ()
		{
			// An empty tag string splits into one empty entry, so no tag matches and all five
			// buttons are flipped.
			string[] arr = GameData.Ins.m_pushTag.Split (',');
			if (!toolFindPushid (arr, "arena"))
				setOpenStatus (PanelTools.Find (Root, "TuiSong/Pk/Button"));
			if (!toolFindPushid (arr, "vigour"))
				setOpenStatus (PanelTools.Find (Root, "TuiSong/TiLi/Button"));
			if (!toolFindPushid (arr, "worldboss"))
				setOpenStatus (PanelTools.Find (Root, "TuiSong/Boss/Button"));
			if (!toolFindPushid (arr, "seaway"))
				setOpenStatus (PanelTools.Find (Root, "TuiSong/HangLu/Button"));
			if (!toolFindPushid (arr, "shop"))
				setOpenStatus (PanelTools.Find (Root, "TuiSong/Shop/Button"));

			// Both flags default to true when nothing is stored yet.
			GameData.Ins.canMusicPlay =PlayerPrefabManager.me.GetFromLocalBool(PlayerPreName.SoundMusicBool,true);
			GameData.Ins.canSoundPlay = PlayerPrefabManager.me.GetFromLocalBool(PlayerPreName.SoundEffectBool,true);
			if (GameData.Ins.canMusicPlay == false)
			{
				musicButton.transform.localPosition = new Vector3 (musicButton.transform.localPosition.x * -1,
					musicButton.transform.localPosition.y,
					musicButton.transform.localPosition.z); 
				MusicGuan.SetActive (true);
				MusicKai.SetActive (false);
			}
			if (GameData.Ins.canSoundPlay == false)
			{
				soundButton.transform.localPosition = new Vector3 (soundButton.transform.localPosition.x * -1,
					soundButton.transform.localPosition.y,
					soundButton.transform.localPosition.z); 
				SoundGuan.SetActive (true);
				SoundKai.SetActive (false);
			}
		}

	

		void OnMusicClick (GameObject go)
		{
			// Negating x moves the knob between its two mirrored positions; a second click
			// restores the first.
			go.transform.localPosition = new Vector3 (go.transform.localPosition.x * -1,
				go.transform.localPosition.y,
				go.transform.localPosition.z); 

			MusicGuan.SetActive (!MusicGuan.activeSelf);
			MusicKai.SetActive (!MusicKai.activeSelf);

			// Guan being active after the swap means music is now off, so all music stops;
			// otherwise the main UI music is played again, registered to this panel.
			if (MusicGuan.activeSelf) {
				GameData.Ins.canMusicPlay = false;
				SingletonMonoBehaviour<AudioManager>.me.StopAllMusic();
			} else {
				GameData.Ins.canMusicPlay = true;
				SingletonMonoBehaviour<AudioManager>.me.PlayRegistPanel("Audios/bgm/uibgm/main", GetPanelID(), AudioManager.ChannelName.BgMusic, true);
			}
			PlayerPrefabManager.me.SetToLocalBool(PlayerPreName.SoundMusicBool,GameData.Ins.canMusicPlay);
		}

		void OnSoundClick (GameObject go)
		{
			go.transform.localPosition = new Vector3 (go.transform.localPosition.x * -1,
				go.transform.localPosition.y,
				go.transform.localPosition.z);

			SoundGuan.SetActive(!SoundGuan.activeSelf);
			SoundKai.SetActive(!SoundKai.activeSelf);
			if (SoundGuan.activeSelf)
			{
				GameData.Ins.canSoundPlay = false;
			} else
			{
				GameData.Ins.canSoundPlay = true;
			}
			PlayerPrefabManager.me.SetToLocalBool(PlayerPreName.SoundEffectBool,GameData.Ins.canSoundPlay);
		}




		void OnJpushClick (GameObject go)
		{
			// setOpenStatus must run first, because it sets _btnParent, whose name picks the tag
			// below. The parent names must match these cases.
			setOpenStatus (go);
			_arrPushTags = GameData.Ins.m_pushTag.Split (',');
			switch (_btnParent.name) {
			case "Pk":
				_curTag = "arena";
				break;
			case "TiLi":
				_curTag = "vigour";
				break;
			case "Boss":
				_curTag = "worldboss";
				break;
			case "HangLu":
				_curTag = "seaway";
				break;
			case "Shop":
				_curTag = "shop";
				break;
			}

			// After the flip, a negative x removes the tag and a positive x appends it. For
			// example, an "arena" button at x = 50 moves to -50 and "arena" is dropped.
			if(go.transform.localPosition.x<0)
			{	
				GameData.Ins.m_pushTag = toolSelectPushid( _arrPushTags,_curTag);
			}
			else
			{
				// Without this check, the first tag added to an empty list would start with a
				// comma.
				if (GameData.Ins.m_pushTag =="")
				{
					GameData.Ins.m_pushTag += _curTag;
				}
				else
				{
					GameData.Ins.m_pushTag+= "," + _curTag;
				}
			}
			Debuger.Log("GameData.Ins.m_pushTag = "+ GameData.Ins.m_pushTag);
				UnityEngine.PlayerPrefs.SetString("pushTag", GameData.Ins.m_pushTag);

			_ShowJpushStatus = !_ShowJpushStatus;
        }

		void setOpenStatus (GameObject go)
		{
			go.transform.localPosition = new Vector3 (go.transform.localPosition.x * -1,
				go.transform.localPosition.y,
				go.transform.localPosition.z); 

			// The parent is the row object holding this button's Guan and Kai siblings.
			_btnParent = go.transform.parent.gameObject;
			JpushGuan = PanelTools.Find (_btnParent, "Guan");
			JpushKai = PanelTools.Find (_btnParent, "Kai");

			JpushGuan.SetActive (!JpushGuan.activeSelf);
			JpushKai.SetActive (!JpushKai.activeSelf);
		}

		/// <summary>
		/// Rebuilds the list without any entry equal to filterValue, joined by commas. For example,
		/// ["arena","shop"] filtered by "arena" gives "shop".
		/// </summary>
		string toolSelectPushid (string[] arr, string filterValue)
		{
			string str = string.Empty;
			for (int i = 0; i < arr.Length; i++) {
				if (arr [i] != filterValue) {
					if (str != string.Empty)
						str += ",";
					str += arr [i];
				}
			}
			return str;
		}

		
		string toolSelectAddPushid (string[] arr, string filterValue)
		{
			string str = string.Empty;
			for (int i = 0; i < arr.Length; i++) {
				if (arr [i] != filterValue) {
					if (str != string.Empty)
						str += ",";
					str += arr [i];
				}
			}
			return str;
		}

		/// <summary>
		/// An exact, case-sensitive match against any element. An entry with surrounding spaces
		/// would not match.
		/// </summary>
		bool toolFindPushid (string[] arr, string filterValue)
		{
			bool isExist = false;
			for (int i = 0; i < arr.Length; i++) {
				if (arr [i] == filterValue) {
					isExist = true;
				}
			}
			return isExist; 
		}
	}
}
