/*
 * Redirects a child camera into a render texture the size of the camera's pixel area, and shows
 * that texture on the assigned UITexture. mTexture must be set before Awake runs.
 */
using UnityEngine;

public class ArenaOnlineModelManager : MonoBehaviour 
{
    private Camera mCamera;

    private Rect rect, pixedRect;

    private RenderTexture mrenderTexture;
    public UITexture mTexture;

    private Rect mSceneRect;

    public void Awake()
    {
        Debug.Log(1111);
        mCamera = GetComponentInChildren<Camera>();
        rect = mCamera.rect;
        // This is read before targetTexture is assigned, so the size comes from the screen
        // viewport.
        pixedRect = mCamera.pixelRect;
        mrenderTexture = new RenderTexture((int)pixedRect.width, (int)pixedRect.height, 8);
        mCamera.targetTexture = mrenderTexture;
        Debug.Log(rect + "....." + pixedRect);

        mTexture.mainTexture = mrenderTexture;

        mSceneRect = new Rect(0, 0, Screen.width, Screen.height);
    }

    void OnGUI()
    {
        GUI.Label(mSceneRect, "SSSSSSSSSSS");
    }


}
