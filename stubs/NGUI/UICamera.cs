// Replacement for NGUI's UICamera (see NGUITools.cs): the UI camera and the state of the touch being
// handled. Whoever delivers input (the player) sends the messages (OnClick, OnPress ...) to the object
// and sets hoveredObject and currentTouch while it does.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>One touch (or the mouse): where it is, how far it moved since it went down, what it drags.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 totalDelta;
        public GameObject dragged;
    }

    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static GameObject hoveredObject;
    public static Vector3 lastWorldPosition;

    /// <summary>Whether the pointer is over a UI object.</summary>
    public static bool isOverUI { get { return hoveredObject != null; } }

    void Awake()
    {
        if (currentCamera == null) currentCamera = GetComponent<Camera>();
    }

    /// <summary>Sends the message funcName with obj to go, when go is active.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
