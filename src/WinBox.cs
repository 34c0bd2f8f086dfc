/*
 * Plays the "chuchang" animation on start, then cross-fades to "idle" on the first Update, using
 * isIdleAni so this happens only once; GetInput runs every frame.
 */
using UnityEngine;

public class WinBox : MonoBehaviour
{
    public delegate void DeleClick();

    public DeleClick deleClick;

    private Animation mAnimation;

    private bool isIdleAni;
    // Use this for initialization
    void Start()
    {
        isIdleAni = false;
        mAnimation = gameObject.GetComponent<Animation>();
        mAnimation.Play("chuchang");
    }

    // Update is called once per frame
    void Update()
    {
        if (!isIdleAni)
        {
            mAnimation.CrossFade("idle");
            isIdleAni = true;
        }
        GetInput();
    }

    void GetInput()
    {
    }

}
