/*
 * Renders a capacity graphic through a model camera into a render texture that a UI texture shows,
 * and places skill-point markers over the graphic's vertices. Awake creates a 128x128 render
 * texture once and wires it to the camera and the UI texture. SetTexture and ShowVerticesPos call
 * Awake themselves when no texture exists yet. Init passes the data to the CapacityGraphics on the
 * anchor, then either lays markers out at its vertex positions or hides the marker parent. Markers
 * are found by name and reused, so repeated Init calls move existing markers rather than creating
 * new ones.
 */
using Client.Data;
using UnityEngine;
using System.Collections.Generic;
using UI;

public class UiCapacityModel : UiCommon
{
	public Transform					trModelAnchor;
    public UITexture					txModelTexture;
    public Camera						caModelCamera ;
    public Camera                       caEffectCamera;
	public RenderTexture				rtModelTexture = null;
    public int fieldOfView = 32;
    private List<string> listAnims = new List<string>();

    public void Awake ()
    {
        // Guarded so the lazy Awake calls from SetTexture and ShowVerticesPos do not replace a
        // texture the camera already renders into.
        if( null == rtModelTexture)
        {
            rtModelTexture		= new RenderTexture(128,128,8);
            caModelCamera.targetTexture = rtModelTexture;
            caModelCamera.fieldOfView = fieldOfView;

			//为挂载在 Camera 下的相机模型设置层
			Transform tranCamera = gameObject.transform.Find("Camera");
			// Only direct children of the "Camera" child get layer 9; deeper descendants keep
			// their own layer.
			for( int i = 0; i < tranCamera.transform.childCount; i++ )
			{
				tranCamera.GetChild(i).gameObject.layer = 9;
			}

            if (txModelTexture != null)
            {
                txModelTexture.mainTexture = rtModelTexture;
            }
        }
    }

    /// <summary>
    /// With b true the markers are laid out at the new vertices; with b false the marker parent is
    /// hidden instead.
    /// </summary>
    public void Init(int[] datas, bool b = true)
    {
        CapacityGraphics cg = trModelAnchor.GetComponent<CapacityGraphics>();
        cg.InitGraphics(datas);
        if (b)
        {
            // Vertex positions are read after InitGraphics, so they reflect the data just passed
            // in.
            ShowVerticesPos(cg.GetVerticesPos());
        }
        else
        {
            setViableSkillPointParent();
        }
    }

    public void SetTexture(UITexture tex)
    {
        if (rtModelTexture == null)
        {
            Awake();
        }

        tex.mainTexture = rtModelTexture;
    }

    public void setViableSkillPointParent()
    {
        string parentName = "SkillPointParent";
        Transform pointParent = transform.FindChild(parentName);
        if (pointParent != null)
        {
            // The parent is only deactivated, not destroyed, so the next ShowVerticesPos finds it
            // by name and reactivates it.
            pointParent.gameObject.SetActive(false);
        }
    }

    //根据能力值层的顶点位置 算出技能点位置
    private void ShowVerticesPos(List<Vector3> listVerticesPos)
    {
        Transform txModelTransform = txModelTexture.gameObject.transform;

        if (rtModelTexture == null)
        {
            Awake();
        }

        // The screen point from a camera with a target texture is in that texture's pixels,
        // measured from its bottom-left corner; subtracting half the width centres it. With 128
        // wide, a vertex at (100, 40) becomes local (36, -24). The y value also subtracts this
        // width-based radius, which centres it only while the texture is square.
        float radius = rtModelTexture.width / 2f;//int一定要强转 否则float类型会取整
        string parentName = "SkillPointParent";
        Transform pointParent = transform.FindChild(parentName);
        if (pointParent == null)
        {
            GameObject newGameObject = new GameObject(parentName);
            pointParent = newGameObject.transform;
            pointParent.parent = gameObject.transform;
        }

        pointParent.gameObject.SetActive(true);
        // Copying the UI texture's local position and scale makes marker offsets, given in texture
        // pixels, land over where the texture is drawn.
        pointParent.localPosition = txModelTransform.localPosition;
        pointParent.localRotation = Quaternion.identity;
        pointParent.localScale = txModelTransform.localScale;

        List<Vector3> listScreenPoints = new List<Vector3>();

        for (int i = 0; i < listVerticesPos.Count; i++)
        {
            Vector3 vec = caModelCamera.WorldToScreenPoint(listVerticesPos[i]);//世界坐标转到屏幕坐标
            string pointName = "SkillPoint" + i;
            Transform pointChild = pointParent.FindChild(pointName);
            if (pointChild == null)
            {
                GameObject newGameObject = new GameObject(pointName);
                pointChild = newGameObject.transform;
                pointChild.parent = pointParent;
            }

            Vector3 childVec = Vector3.zero;
            childVec.x = vec.x - radius;
            childVec.y = vec.y - radius;
            pointChild.localPosition = childVec;
            pointChild.localRotation = Quaternion.identity;
            pointChild.localScale = Vector3.one;

            
            AddBaiDian(pointChild);
            listScreenPoints.Add(childVec);
        }
    }

    private void AddBaiDian(Transform tranSkillPoint)
    {
        string baidianName = "BaiDian";
        Transform tranBaiDian = tranSkillPoint.FindChild(baidianName);
        if (tranBaiDian == null)
        {
            // The prefab is loaded and instantiated only for a skill point that has no "BaiDian"
            // child yet.
            GameObject baidianObj = Resources.Load("UIPrefab/UiCard/BaiDian") as GameObject;
            GameObject newGameObject = GameObject.Instantiate(baidianObj);
            newGameObject.name = baidianName;
            tranBaiDian = newGameObject.transform;
            tranBaiDian.parent = tranSkillPoint;
        }

        tranBaiDian.localPosition = Vector3.zero;
        tranBaiDian.localRotation = Quaternion.identity;
        tranBaiDian.localScale = Vector3.one * 0.15f;

        UISprite sprite = tranBaiDian.GetComponent<UISprite>();
        // Two above the texture's depth, so the marker sprite draws in front of the rendered
        // graphic.
        sprite.depth = txModelTexture.depth + 2;
    }
}
