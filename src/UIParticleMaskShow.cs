/*
 * A per-renderer helper that feeds panel clipping into a mask shader. UIParticleMaskRenderQ calls
 * SetRenderMat once. Then, each frame, it calls SetRenderQueue, SetHasClipping and either
 * SetMaskValue or SetMeshMaskRange. OnWillRenderObject writes the stored vectors into the material
 * just before the renderer draws. m_vecClipRange holds a normalized range for particles or world
 * corners for meshes, depending on the renderer kind.
 */
using UnityEngine;

public class UIParticleMaskShow : MonoBehaviour
{
    Material m_matParticleNew;

    bool m_bIsHasClipping = false;
    bool m_bIsMeshRender = false;

    Vector4 m_vecClipRange = Vector4.one;
    Vector4 m_vecClipArgs = Vector4.one;

    public void ProcessParticleMat(Renderer particleRenderer, string strShader, bool bIsMeshRender = false)
    {
        Debug.Log("ProcessParticleMat:name(" + particleRenderer.gameObject.name + "),materials(" + particleRenderer.sharedMaterials.Length + "),bIsMeshRender(" + bIsMeshRender + ")");
        m_bIsMeshRender = bIsMeshRender;

        Shader newShader = Shader.Find(strShader);
        if (m_matParticleNew != null)
        {
            Destroy(m_matParticleNew);
        }
        m_matParticleNew = new Material(newShader);
        // The new material uses a fixed queue of 4000 until SetRenderQueue overrides it.
        m_matParticleNew.renderQueue = 4000;
        m_matParticleNew.mainTexture = particleRenderer.sharedMaterial.mainTexture;

        particleRenderer.material = m_matParticleNew;
    }

    public void SetRenderMat(Renderer particleRenderer, bool bIsMeshRender = false)
    {
        // Keeps the renderer's own material instance and switches on shader clipping through
        // _IsUseClip.
        m_matParticleNew = particleRenderer.material;
        m_bIsMeshRender = bIsMeshRender;
		m_matParticleNew.SetInt(Shader.PropertyToID("_IsUseClip"), 1);
    }

    void OnWillRenderObject()
    {
        // With clipping off nothing is written, so the material keeps its last clip values.
        if (m_bIsHasClipping)
        {
            if (m_bIsMeshRender)
            {
                m_matParticleNew.SetVector(Shader.PropertyToID("_ClipWorldRange0"), m_vecClipRange);
            }
            else
            {
                m_matParticleNew.SetVector(Shader.PropertyToID("_ClipRange0"), m_vecClipRange);
                m_matParticleNew.SetVector(Shader.PropertyToID("_ClipArgs0"), m_vecClipArgs);
            }
        }
    }

    public void SetHasClipping(bool bIsHasClipping)
    {
        m_bIsHasClipping = bIsHasClipping;
    }

    public bool isMeshRender
    {
        get
        {
            return m_bIsMeshRender;
        }
    }

    //particleMask属性更新
    public void SetMaskValue(Vector4 cr, Vector2 soft, Vector2 sharpenss, Vector3 position, float scale)
    {
        // With cr (0,0,200,100), the panel at the origin and scale 1, the range becomes
        // (0,0,0.005,0.01).
        Vector3 pos = position / scale;
        m_vecClipRange.x = -cr.x / cr.z - pos.x / cr.z;
        m_vecClipRange.y = -cr.y / cr.w - pos.y / cr.w;
        m_vecClipRange.z = 1f / cr.z / scale;
        m_vecClipRange.w = 1f / cr.w / scale;

        m_vecClipArgs.x = sharpenss.x;
        m_vecClipArgs.y = sharpenss.y;
        m_vecClipArgs.z = 0f;
        m_vecClipArgs.w = 1f;
    }

    //MeshMask属性更新
    public void SetMeshMaskRange(Vector3 vecLeftTop, Vector3 vecRightbottom)
    {
        m_vecClipRange.x = vecLeftTop.x;
        m_vecClipRange.y = vecLeftTop.y;
        m_vecClipRange.z = vecRightbottom.x;
        m_vecClipRange.w = vecRightbottom.y;
    }

    public void SetRenderQueue(int iRenderQueue)
    {
        m_matParticleNew.renderQueue = iRenderQueue;
    }

    void OnDestroy()
    {
        // Destroys the material this component holds, which is the renderer's own instance when it
        // was set through SetRenderMat.
        if (m_matParticleNew != null)
        {
            Destroy(m_matParticleNew);
            m_matParticleNew = null;
        }
    }
}
