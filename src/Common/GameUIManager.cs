/*
 * Singleton that hands out rising UIPanel depths and records panel ids under increasing integer
 * keys. SetUIPanelDepth increments the shared Depth before assigning it, so each panel it handles
 * sits above the ones before it. SetTopPanelDepth places a panel 10 plus an offset above Depth
 * without advancing it.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Common
{
	public class GameUIManager : Singleton<GameUIManager>
		{
			Dictionary<int,UI.PanelID> mUIPools = new Dictionary<int, UI.PanelID>();
			int mCount = 0;
			int mDepth = 1;
		
			/// <summary>
			/// Setting stores at slot Count and then advances Count. Getting reads the last slot
			/// stored, the one below Count.
			/// </summary>
			public UI.PanelID UIPools
			{
					get
					{
						return mUIPools[Count - 1]; 
					}
				
					set 
					{
						mUIPools[Count] = value;
						Count++;
					}	
			}
		
			public int Count
			{
					get
					{ 
						return mCount; 
					}
				
					set 
					{ 
						mCount = value;
					}	
			}
		
			public int Depth
			{
					get
					{ 
						return mDepth; 
					}
				
					set 
					{ 
						mDepth = value;
					}	
			}
			public bool SetUIPanelDepth(GameObject go)
			{
				if(go.GetComponent<UIPanel>()!=null)
				{
					Depth ++;
					go.GetComponent<UIPanel>().depth = Depth;
					return true;
				}
				return false;
				
			}
			public void SetTopPanelDepth(GameObject go,int depthOffset=0)
			{
			if(go.GetComponent<UIPanel>()!=null)
				{
					// For example, with Depth 5 and an offset of 2 the panel gets depth 17. A
					// later SetUIPanelDepth call gives only 6, which is still below it.
					go.GetComponent<UIPanel>().depth = Depth+10+depthOffset;					
				}
				
			}
		}
}
