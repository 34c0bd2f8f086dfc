/*
 * Base component for UI widgets. Init runs once, from Awake or from the first Show, whichever
 * comes first. Show activates the object and always calls UpdateUi, which subclasses are expected
 * to override.
 */
using UnityEngine;
using Client;
using Client.Data;
using DataMgr;

public class UiCommon : MonoBehaviour
{
    /// <summary>
    /// Guards Init so it runs once even though both Awake and Show call it.
    /// </summary>
    bool isInit = false;
    private void Awake()
    {
        if (false == isInit)
        {
            Init();
            isInit = true;
        }
    }

    /// <summary>
    /// Takes a model preview's render texture off its camera, then releases and destroys it.
    /// </summary>
    protected static void ReleaseModelTexture(Camera camera, ref RenderTexture texture)
    {
        if (null != texture)
        {
            if (null != camera)
            {
                // Detaching first keeps the camera from still targeting a texture that is about to
                // be destroyed.
                camera.targetTexture = null;
            }
            texture.Release();
            UnityEngine.Object.Destroy(texture);
            // Nulling through the ref makes repeated calls no-ops.
            texture = null;
        }
    }

    public virtual void Init()
    {

    }

    public virtual void Show()
    {
        if (false == isInit)
        {
            Init();
            isInit = true;
        }

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        UpdateUi();

    }

    public virtual void Hide()
    {
        if (gameObject.activeSelf)
            gameObject.SetActive(false);
    }

    public virtual void UpdateDepth()
    {
    }

    public virtual void UpdateUi()
    {
        // Any subclass that does not override this logs an error on every Show.
        Debuger.LogError("you should realize the function UpdateUi.");
    }

    private void OnApplicationQuit()
    {
    }
}
