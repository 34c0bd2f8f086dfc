/*
 * Switches a role's skinned meshes between a normal shader and a grey stone shader when the ShiHua
 * state is added or removed, and forces the normal shader when the battle ends. Before switching
 * to stone, it saves each material's _Color and _AddColor in a ShiHuaShaderParam on that
 * renderer's object. Switching back restores the colours from there. Both shaders are looked up by
 * name once, in Init.
 */
using UnityEngine;

namespace BattleClient
{
	public class UpdateRoleShader
	{
		private ClientRole m_curRole = null;
		
		//对象
		private GameObject gameObject;
		
		//两种shader
		private Shader m_shaderShiHua;
		private Shader m_shaderNormal;
		
		/// <summary>
		/// Grey at 64/255 per channel is used as _Color while stone-shaded; colorAdd is black,
		/// which clears the add tint.
		/// </summary>
		private Color colorShiHua = new Color(64f / 255f, 64f / 255f, 64f / 255f);
		private Color colorAdd = new Color(0,0,0);
		
		public UpdateRoleShader (ClientRole role)
		{
			m_curRole = role;
			
			Init ();
		}
		
		public void Init()
		{
			//获取角色对象
			gameObject = m_curRole.model;
			
			//两种机制的shader
			m_shaderShiHua = Shader.Find("TXWS_Battle_Specular_ChiBiGray");
			m_shaderNormal = Shader.Find("TXWS_Battle_Specular_ChiBi");
			
		}
		
		//切换到石化shader
		private void ChangeShaderToShiHua()
		{
		    if (gameObject == null)
		    {
                Debuger.LogError("Should not be called after the game object has been destroyed.");
                return;
            }
            
			//获取角色对象所有renderer  
			foreach (SkinnedMeshRenderer child in gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true))
            {
                // Only materials whose shader name contains "ChiBi" are touched; materials already
                // on the stone shader are skipped so the saved colours keep the original values.
                if (child.material.shader.name.Contains("ChiBi") && child.material.shader != m_shaderShiHua)
                {
                    //保存最原始的参数
                    ShiHuaShaderParam param = child.gameObject.getComponentSingleton<ShiHuaShaderParam>();
                    param.mainColor = child.material.GetColor("_Color");
                    param.addColor = child.material.GetColor("_AddColor");
                    
                    //修改shader
                    child.material.shader = m_shaderShiHua;
					
					child.material.SetColor("_Color",colorShiHua);
					child.material.SetColor("_AddColor",colorAdd);
					
                }
            }
		}

		//切换到普通shader
		private void ChangeShaderToNormal()
		{
		    if (gameObject == null)
		    {
                Debuger.LogError("Should not be called after the game object has been destroyed.");
                return;
            }
		    
            foreach (SkinnedMeshRenderer child in gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true))
            {
                // Both shader names contain "ChiBi", so materials already on the normal shader are
                // also reset here.
                if (child.material.shader.name.Contains("ChiBi"))
                {
                    child.material.shader = m_shaderNormal;
                    
                    // GetComponent is used here rather than the singleton getter, so a renderer
                    // that was never stone-shaded has no saved colours and keeps its current ones.
                    ShiHuaShaderParam param = child.gameObject.GetComponent<ShiHuaShaderParam>();
                    if (param != null)
                    {
                        child.material.SetColor("_Color",param.mainColor);
                        child.material.SetColor("_AddColor",param.addColor);
                    }
                }
            }
		}
		
		
		public void onEvent(BattleEvent evt)
		{
			//状态变更
			if (evt.eventType == BattleEventType.RoleStateChanged) {
				
				// The ShiHua state either adds the stone look or removes it; no other state
				// changes the shader.
				BattleEvent_RoleStateChanged evt_RoleStatus = evt as BattleEvent_RoleStateChanged;
				
				//石化状态
				if (evt_RoleStatus.status == BattleInterface.BuffStatusType.ShiHua ){
					
					//石化还是解除
					if(evt_RoleStatus.changeType == RoleStatusChangeType.Add)
					{
						ChangeShaderToShiHua();
					}else{
						ChangeShaderToNormal();
					}
				}
			}
			
			//当战斗结束时，需要恢复石化状态的，否则点击动作不了
			if (evt.eventType == BattleEventType.BattleOver)
			{
				ChangeShaderToNormal();
			}
		
			
		}
		
		
		
	}
	
}
