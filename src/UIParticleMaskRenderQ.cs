/*
 * Makes particle and mesh effects under an NGUI UITexture draw in that widget's render queue and
 * clip to the enclosing panel. The widget gets a 1x1 texture so it is drawn, and each LateUpdate
 * reads the render queue of its draw call. On the first frame with a draw call after Init, child
 * renderers using one of four mask shaders get a UIParticleMaskShow. The queue and the panel
 * clipping are then pushed to each of them. Init runs on enable and start and empties the list, so
 * the next valid frame scans again.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UITexture))]
public class UIParticleMaskRenderQ : MonoBehaviour
{
    UITexture mTexture;
    Texture2D mMaskTex;

    int m_iRenderQ = 0;
    private Vector2 mWH = Vector2.zero;

    UIPanel m_panel;

    /// <summary>
    /// Depth given to the widget in Awake when it starts at 0.
    /// </summary>
    private int defaultDepth = 10;

    /// <summary>
    /// False until the child renderers have been scanned after the latest Init.
    /// </summary>
    bool m_bIsRefreshParticles = false;

    List<UIParticleMaskShow> m_listParticleMaskShows = new List<UIParticleMaskShow>();
    List<string> m_listEffectShader = new List<string>();
    void Awake()
    {
        if (getMTexture.depth == 0)
        {
            getMTexture.depth = defaultDepth;
        }

        // Only renderers whose shader name matches one of these exactly are handled.
        m_listEffectShader.Add("Particles/Alpha Blended Mask");
        m_listEffectShader.Add("Particles/Additive Mask");
        m_listEffectShader.Add("Particles/Additive Mesh Mask");
        m_listEffectShader.Add("Particles/Alpha Blended Mesh Mask");

        m_bIsRefreshParticles = false;
    }

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        // m_panel comes from the nearest parent UIPanel; RefreshMaskShow reads it every frame.
        m_panel = GetComponentInParent<UIPanel>();
        SetTexture();

        m_listParticleMaskShows.Clear();
        m_bIsRefreshParticles = false;
    }

    private UITexture getMTexture
    {
        get
        {
            if (mTexture == null)
            {
                mTexture = GetComponent<UITexture>();
            }
            return mTexture;
        }
    }

    private void SetTexture()
    {
        if (mMaskTex == null)
            mMaskTex = new Texture2D(1, 1);
        // Gives the widget a texture so it is drawn; GetRenderQ then reads the render queue from
        // its draw call.
        getMTexture.mainTexture = mMaskTex;
        if (mWH == Vector2.zero)
            mWH = new Vector3(getMTexture.width, getMTexture.height);
    }

    // Update is called once per frame
    void LateUpdate()
    {
        bool bIsValidQ = GetRenderQ();
        if (bIsValidQ)
        {
            RefreshRenderQueues();
        }

        RefreshMaskShow();
    }

    bool GetRenderQ()
    {
        // With no draw call yet there is no queue to copy, and the child scan is put off until one
        // exists.
        if (getMTexture.drawCall == null)
        {
            return false;
        }

        m_iRenderQ = getMTexture.drawCall.renderQueue;

        if (!m_bIsRefreshParticles)
        {
            ProcessParticleRenders();
            m_bIsRefreshParticles = true;
        }



        return true;
    }

    void ProcessParticleRenders()
    {
        // Inactive children are not returned, so renderers activated later are only picked up
        // after the next Init.
        List<Renderer> allRenders = new List<Renderer>(transform.GetComponentsInChildren<Renderer>());
        for(int i = 0 ; i < allRenders.Count; ++i)
        {
            Renderer curRender = allRenders[i];
            if (curRender is ParticleSystemRenderer)
            {
                ProcessParticleMat(curRender, false);
            }
            else if (curRender is MeshRenderer)
            {
                ProcessParticleMat(curRender, true);
            }
        }
    }

    void ProcessParticleMat(Renderer renderer, bool bIsMeshRender)
    {
        // Reading .material gives the renderer its own material instance, so the clip settings do
        // not change the shared asset.
        Material newMat = renderer.material;
        if (newMat != null && newMat.shader != null)
        {
            string strShaderName = newMat.shader.name;
            if (m_listEffectShader.Contains(strShaderName))
            {
                UIParticleMaskShow showCom = Utils.getComponentSingleton<UIParticleMaskShow>(renderer.gameObject);

                showCom.SetRenderMat(renderer, bIsMeshRender);
                m_listParticleMaskShows.Add(showCom);
            }
        }
    }

    void RefreshRenderQueues()
    {
        for(int i = 0 ; i < m_listParticleMaskShows.Count; ++i)
        {
            UIParticleMaskShow showCom = m_listParticleMaskShows[i];
            showCom.SetRenderQueue(m_iRenderQ);
        }
    }

    void OnDestroy()
    {
        for (int i = 0; i < m_listParticleMaskShows.Count; ++i)
        {
            UIParticleMaskShow showCom = m_listParticleMaskShows[i];
            // DestroyImmediate removes the added components at once; the mask texture is destroyed
            // normally.
            DestroyImmediate(showCom);
        }
        m_listParticleMaskShows.Clear();
        if (mMaskTex != null)
            Destroy(mMaskTex);
    }

    void RefreshMaskShow()
    {
        // Pushed every frame, so turning panel clipping off stops the shows from writing clip
        // values.
        bool bIsHasClipping = m_panel.hasClipping;
        for(int i = 0 ; i < m_listParticleMaskShows.Count; ++i)
        {
            UIParticleMaskShow showCom = m_listParticleMaskShows[i];
            showCom.SetHasClipping(bIsHasClipping);
        }

        //如果设置了Mask则更新Mask
        if (bIsHasClipping)
        {
            RefreshParticleMaskShow();
            RefreshMeshMaskShow();
        }
    }

    void RefreshParticleMaskShow()
    {
        Vector4 cr = m_panel.drawCallClipRange;
        Vector2 soft = m_panel.clipSoftness;
        Vector2 sharpenss = new Vector2(1000f, 1000f);

        // Sharpness is clip size divided by softness, and 1000 when softness is 0: a width of 200
        // with softness 10 gives 20.
        if (soft.x > 0f) sharpenss.x = cr.z / soft.x;
        if (soft.y > 0f) sharpenss.y = cr.w / soft.y;

        float scale = m_panel.transform.lossyScale.x;
        Vector3 position = m_panel.transform.position;

        for(int i = 0 ; i < m_listParticleMaskShows.Count; ++i)
        {
            UIParticleMaskShow showCom = m_listParticleMaskShows[i];

            //Mesh Render不处理ParticleMask
            if (!showCom.isMeshRender)
            {
                showCom.SetMaskValue(cr, soft, sharpenss, position, scale);
            }
        }
    }

    void RefreshMeshMaskShow()
    {
        Vector3 panelPos = m_panel.transform.position;
        
        Vector3 vecFrameLeftTop = Vector3.zero;
        Vector3 vecFrameRightbottom = Vector3.zero;

        Vector4 finalRange = m_panel.finalClipRegion;
        float finalScale = m_panel.transform.lossyScale.x;
        // finalClipRegion holds the centre in x,y and the size in z,w. Region (0,0,200,100) with
        // scale 0.01 and the panel at (1,2,0) gives left-top (0,2.5) and right-bottom (2,1.5).
        vecFrameLeftTop.x = (finalRange.x - finalRange.z / 2f);
        vecFrameLeftTop.y = (finalRange.y + finalRange.w / 2f);
        vecFrameRightbottom.x = (finalRange.x + finalRange.z / 2f);
        vecFrameRightbottom.y = (finalRange.y - finalRange.w / 2f);
        vecFrameLeftTop = vecFrameLeftTop * finalScale + panelPos;
        vecFrameRightbottom = vecFrameRightbottom * finalScale + panelPos;

        for (int i = 0; i < m_listParticleMaskShows.Count; ++i)
        {
            UIParticleMaskShow showCom = m_listParticleMaskShows[i];

            if (showCom.isMeshRender)
            {
                showCom.SetMeshMaskRange(vecFrameLeftTop, vecFrameRightbottom);
            }
        }
    }
}
