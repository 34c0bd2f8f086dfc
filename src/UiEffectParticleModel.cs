/*
 * Shows a 3D model in the UI: a camera renders into a 512 by 512 render texture shown by a
 * UITexture, SwitchModel places a model under the anchor on layer 12, and a click plays one of its
 * clips at random.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiEffectParticleModel : UiCommon 
{
    public Transform trModelAnchor;
    public UITexture txModelTexture;
    public Camera caModelCamera;

    private RenderTexture rtModelTexture;
    private GameObject model;

    public void Awake()
    {
        // Creates the texture once and points both the camera's output and the UI texture at it.
        if (null == rtModelTexture)
        {
            rtModelTexture = new RenderTexture(512, 512, 8);
            caModelCamera.targetTexture = rtModelTexture;
            txModelTexture.mainTexture = rtModelTexture;
        }
    }

    public void OnModelClick(GameObject go)
    {
        Debuger.Log("OnModelClick");
        // A click is ignored while any clip other than idle is playing; SwitchModel must have set
        // model first.
        if (model.GetComponent<Animation>().isPlaying == true && !model.GetComponent<Animation>().IsPlaying("idle"))
        {
            return;
        }

        List<string> animationList = new List<string>();
        foreach (AnimationState state in model.GetComponent<Animation>())
        {
            // Clips named death, debuff, behit and idle are never picked. Range with int arguments
            // excludes the upper bound, so index can reach every remaining clip.
            if (state.name.CompareTo("death") != 0
                && state.name.CompareTo("debuff") != 0
                && state.name.CompareTo("behit") != 0
                && state.name.CompareTo("idle") != 0)
            {
                animationList.Add(state.name);
            }
        }
        if (animationList.Count == 0)
        {
            return;
        }
        int index = UnityEngine.Random.Range(0, animationList.Count);
        model.GetComponent<Animation>().Play(animationList[index]);
    }

    public override void UpdateUi()
    {
    }

    public void SwitchModel(GameObject modelPrefab)
    {
        model = Instantiate(modelPrefab);
        model.transform.parent = trModelAnchor;
        model.transform.localScale = Vector3.one;
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;
        model.layer = 12;
        // GetComponentsInChildren includes the root, so the root and every descendant get layer
        // 12.
        Transform[] childrenList = model.GetComponentsInChildren<Transform>();
        foreach (Transform t in childrenList)
        {
            t.gameObject.layer = 12;
        }
    }
}
