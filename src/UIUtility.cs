/*
 * Scene singleton that holds the root UI panel and offers layer helpers. One helper relayers an
 * object and all its descendants, and the other switches a camera's culling mask between showing
 * CardAnimal without Default and showing both. GetInstance returns null until Awake has run.
 */
using UnityEngine;


public class UIUtility : MonoBehaviour {

    public GameObject rootPanel;
    private static UIUtility instance;

    public static UIUtility GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void ChangeGoLayIncludeChild(GameObject _obj,LayerMask _layer)
    {
        _obj.layer = _layer;
        foreach (Transform _child in _obj.transform)
        {
            // Recurses through the singleton instance, so it needs Awake to have run.
            UIUtility.GetInstance().ChangeGoLayIncludeChild(_child.gameObject, _layer);
        }
    }

    public void ChangeCameraCullingMaskToCardMask(Camera _mainCamera,bool _change)
    {
        // True adds CardAnimal and removes Default; false turns both on, and neither branch
        // removes CardAnimal.
        if (_change)
        {
            _mainCamera.cullingMask = _mainCamera.cullingMask | (1 << LayerMask.NameToLayer("CardAnimal"));
            _mainCamera.cullingMask = _mainCamera.cullingMask & ~(1 << LayerMask.NameToLayer("Default"));
        }
        else
        {
            _mainCamera.cullingMask = _mainCamera.cullingMask | (1 << LayerMask.NameToLayer("CardAnimal"));
            _mainCamera.cullingMask = _mainCamera.cullingMask | (1 << LayerMask.NameToLayer("Default"));
        }
    }

}
