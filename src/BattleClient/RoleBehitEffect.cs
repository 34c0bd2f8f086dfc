/*
 * Plays a pooled effect on this role's object for a timed window. Update spawns it once, on the
 * first frame strictly between startTime and endTime. After endTime it hands the effect back to
 * the pool, moves it under the pool container and removes the component. PlaceEffect splits the
 * effect string into folder and name, then either parents the effect to an anchor found by
 * GetAnchor or copies that anchor's world pose once.
 */
using UnityEngine;

namespace BattleClient
{
    public class RoleBehitEffect : MonoBehaviour
    {
        public float duation;
        public float delay;
        public string effect;
        public string anchor;
        public EffectPlacementType placement;
        public float startTime;
        public float endTime;
        public bool first;
        private GameObject goEff;

        void Start()
        {
            startTime = Time.time + delay;
            endTime = startTime + duation;
            first = true;
        }

        public Transform GetAnchor(Transform model, string anchor)
        {
            // GetComponentsInChildren includes the model itself but skips inactive children; the
            // first matching name wins.
            Transform[] ts = model.GetComponentsInChildren<Transform>();
            for (int i = 0; i < ts.Length; i++)
            {
                if (ts[i].name == anchor)
                {
                    // Dummy01 is redirected through ParameterDef to another transform instead of
                    // being returned directly.
                    if (anchor.Equals("Dummy01"))
                    {
                       return ParameterDef.GetAnchorNewBoneDummy(ts[i].transform, "BoneNewDummy");
                    }
                    else
                    {
                        // These anchors have their rotation reset before use, which changes the
                        // bone itself and not the effect.
                        if (anchor.Equals("w_top") || anchor.Equals("f_blow"))
                        {
                            ts[i].transform.ResetRotation();
                        }
                        return ts[i].transform;
                    }
                }
            }
            // No match returns null; PlaceEffect then falls back to this transform.
            return null;
        }

        private void PlaceEffect()
        {
            string pathEffect = GetEffectPath();
            string nameEffect = GetEffectName();
            goEff = Singleton<ObjectsPoolMgr>.me.CreateEffectObject(pathEffect, nameEffect, true);
            if (goEff == null)
            {
                return;
            }
            if (placement == EffectPlacementType.Anchor)
            {
                Transform anchor_transform = GetAnchor(this.transform, anchor);
                if (anchor_transform == null)
                {
                    Debug.LogWarning("Anchor " + anchor + " has not been found in model " + name + ". the default anchor has been applied.");
                    anchor_transform = this.transform;
                }
                // Anchor placement parents the effect and resets its local transform, so the
                // effect follows the bone.
                goEff.transform.parent = anchor_transform;
				goEff.transform.ResetLocal();
                goEff.SetActive(true);
            }
            else if (placement == EffectPlacementType.AnchorNoFollow)
            {
                Transform anchor_transform = GetAnchor(this.transform, anchor);
                if (anchor_transform == null)
                {
                    Debug.LogWarning("Anchor " + anchor + " has been found in model " + name + ". the default anchor has been applied.");
                    anchor_transform = this.transform; ;
                }
                // AnchorNoFollow copies the bone's world pose once and leaves the effect
                // unparented, so it stays where the bone was.
                goEff.transform.position = anchor_transform.transform.position;
                goEff.transform.rotation = anchor_transform.transform.rotation;
                goEff.SetActive(true);
            }
            else
            {
                // Other placements log an error and leave the spawned effect unplaced; it is still
                // returned to the pool at the end.
                Debug.LogError("No support for EffectPlacementType:" + placement.ToString() +
                    " in RoleBehitEffect.");
            }
        }

        void Update()
        {
            // If no frame lands strictly inside the window, the effect is never spawned and goEff
            // stays null.
            if (Time.time > startTime && Time.time < endTime && first)
            {
                PlaceEffect();
                first = false;
            }
            if (Time.time > endTime)
            {
                // Destroy only takes effect after this frame's update, so the cleanup below still
                // runs.
                Destroy(this);
                Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(goEff, GetEffectPath(),false, false);
                if (goEff != null)
                {
                    goEff.transform.parent = Singleton<ObjectsPoolMgr>.me.GetPoolContainObject().transform;
                }
            }
        }

        //特效目录
        private string GetEffectPath()
        {
            // E.g. 'Effects/Hit/Spark' gives the path 'Effects/Hit/' and the name 'Spark'; with no
            // slash the path is empty and the whole string is the name.
            string strPath = string.Empty;
            if (effect.Contains("/"))
            {
                int LatsIndex = effect.LastIndexOf("/");
                strPath = effect.Substring(0, LatsIndex + 1);
            }
            return strPath;
        }

        //特效名
        private string GetEffectName()
        {
            string strName = string.Empty;
            if (effect.Contains("/"))
            {
                int LatsIndex = effect.LastIndexOf("/");
                strName = effect.Substring(LatsIndex + 1); 
            }
            else
            {
                strName = effect;
            }
            return strName;
        }
    }
}
