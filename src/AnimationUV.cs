/*
 * Scrolls the texture on this object's renderer by moving the main texture offset each frame along
 * the enabled axes. It starts from the offset the material had at Start, and can set the tiling
 * once.
 */
using UnityEngine;

/// <summary>
/// uv动画
/// </summary>
[RequireComponent(typeof(Renderer))]
public class AnimationUV : MonoBehaviour
{
	const string menuTitle = "Utility/UV位移";

    private float offx, offy;
    public float speedX = 0.1f, speedY = 0.1f;
    public bool moveX, moveY;
    public bool useTiling;
    public Vector2 tiling = new Vector2(1, 1);

    void Start()
    {
        // Using .material gives this renderer its own material instance, so other objects that
        // share the material do not scroll.
        offx = GetComponent<Renderer>().material.mainTextureOffset.x;
        offy = GetComponent<Renderer>().material.mainTextureOffset.y;
        if (useTiling)
        {
            GetComponent<Renderer>().material.mainTextureScale = tiling;
        }
    }

    void Update()
    {

        if (moveX)
        {
            // The step is scaled by frame time, so a speedX of 0.1 moves the offset by 0.1 per
            // second at any frame rate.
            offx += speedX * Time.deltaTime;
        }
        if (moveY)
        {
            offy += speedY * Time.deltaTime;
        }
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offx, offy);
    }
}
