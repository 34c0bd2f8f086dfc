/*
 * Fades a hit flash on the role's skinned meshes. On damage, _AddColor is set to white and a timer
 * starts. Each OnUpdate then lerps it from white to black over duation1 seconds. The mesh list is
 * read from realmodel and read again on a model change. Init also shows or hides the renderers and
 * particle emission under model, depending on isInBattle.
 */
using UnityEngine;

namespace BattleClient
{
	public class UpdateRoleColor
	{

		public ClientRole m_curRole = null;
		
		//动态调整shader参数
		SkinnedMeshRenderer[] smrs;
		/// <summary>
		/// duation1 is the flash fade time in seconds; startTime1 is the time of the last hit.
		/// </summary>
		private float startTime1,duation1 = 0.5f;

		
		public UpdateRoleColor (ClientRole role)
		{
			m_curRole = role;

			Init ();
		}

		void Start ()
		{
		}

		public void Init ()
		{
			SetVisible(m_curRole.isInBattle);
			smrs = m_curRole.realmodel.GetComponentsInChildren<SkinnedMeshRenderer>();

		}

		public void OnUpdate ()
		{
			if (smrs!=null) {
	    		for(int j = 0; j < smrs.Length; j++){
		    		SkinnedMeshRenderer smr = smrs[j];
		    		// Example: 0.25 s after a hit, t = 0.5 gives mid-grey; from 0.5 s on, t clamps
		    		// to 1 and the colour stays black.
		    		float t = (Time.time - startTime1)/duation1;
		    		t = Mathf.Clamp01(t);
		    		Color addCol = Color.Lerp(Color.white,Color.black,t);
		    		if(smr != null){
						// Reading material gives this renderer its own material instance, so other
						// objects that share the asset are not tinted.
						smr.material.SetColor("_AddColor", addCol);
					}
				}
			}
		}
		
		private void SetVisible(bool visible){
			GameObject charactor = m_curRole.model;
			
			Renderer[] renders =charactor.GetComponentsInChildren<Renderer>();
      		foreach (Renderer r in renders){
       		 		r.enabled = visible;
      		}
      		
			ParticleSystem[] particles= charactor.GetComponentsInChildren<ParticleSystem>();
      		foreach (ParticleSystem r in particles){
				ParticleSystem.EmissionModule pe2 = r.emission;
				pe2.enabled = visible;
      		}       		 		
			
		}
		
		/**
		 * 当角色受到伤害的时候 会调用此函数.
		 */
		private void OnBehit ()
		{
	    	if(smrs!=null)	{
	    		for(int j = 0; j < smrs.Length; j++){
			    	SkinnedMeshRenderer smr = smrs[j];
			    	smr.material.SetColor("_AddColor", Color.white);
			    	// All meshes share one start time, so they fade together.
			    	startTime1 = Time.time;
				}
	    	}
	    
			
		}
		
		
		
		public void onEvent(BattleEvent evt)
		{
			if(evt.eventType == BattleEventType.RoleBeDamage){
				OnBehit();
			} else if (evt.eventType == BattleEventType.RoleModelChanged) {
				smrs = m_curRole.realmodel.GetComponentsInChildren<SkinnedMeshRenderer>();
			}
		}
		

	}
}
