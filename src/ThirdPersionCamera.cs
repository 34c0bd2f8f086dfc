/*
 * Orbit camera that keeps two sets of values: dst targets changed by input, and current values
 * eased toward them in LateUpdate. UpdateTransform places the camera at lookatPosition, rotates it
 * and pulls it back by distance. The Windows player reads mouse and wheel input, and Android runs
 * a touch gesture state machine. Start snaps the current values to dst and places the camera once.
 * Later updates stay frozen until IsRight is set.
 */
using UnityEngine;
using System;

public class ThirdPersionCamera : MonoBehaviour
{
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2,
		MouseXAndZ = 3
	}

	/// <summary>
	/// Android gesture in progress; only None accepts the start of a new gesture.
	/// </summary>
	private enum Status
	{
		None,
		Rotating,
		Scaling,
		Moving
	}



	public Transform 			lookatTransform;				// 摄像机一直盯着的兄弟，有时候你得跟它搞好关系
	public RotationAxes 		axes = RotationAxes.MouseXAndY;	// 相机Mouse X轴还是Y轴决定旋转方向
	public float				sensitivityX = 15F;				// 水平移动的速度
	public float				sensitivityY = 15F;				// 垂直移动的速度

	public float 				minimumX = -360F;
	public float 				maximumX = 360F;

	public float 				minimumY = -60F;
	public float 				maximumY = 60F;


	private float               newScreenDistance = 1f;                 // 手机update的临时屏幕距离
	private float                screenDistanceWhenBeginScale = 1f;     // 缩放是否开始的临时屏幕距离

	//dst表示目标值，是可以修改的数据。

	public   Vector3 dstLookatPosition;         // 目标相机lookat位置。
	public   float dstRotationY;
	public   float dstRotationX;
	public   float dstDistance;    // 目标相机离lookat的距离。

	/// <summary>
	/// Current values eased toward the dst values by UpdateCur; UpdateTransform builds the pose
	/// from these.
	/// </summary>
	public   Vector3 lookatPosition;
	public   float distance;
	public   float rotationX;
	public   float rotationY;
	public   float rotationZ;



	private Status status = Status.None;


	/// <summary>
	/// Snapshots taken when a gesture begins, so panning is measured from the start point rather
	/// than from the previous frame.
	/// </summary>
	private Vector3 dstLookAtWhenBegin;

	private Vector2 mousePositionWhenBegin;
	private float dstDistanceWhenBeginScale;


	/// <summary>
	/// Projects the target onto the camera's view axis: distance is the depth along forward, and
	/// lookatPosition is the point at that depth. With the camera at the origin facing +z and the
	/// target at (3,0,10), distance is 10 and lookatPosition is (0,0,10). A null lookatTransform
	/// uses the world origin.
	/// </summary>
	public void GetCurFromTransform()
	{
		// lookat position.


		Vector3 pointOnPlane = lookatTransform == null ? Vector3.zero : lookatTransform.position;
		Vector3 forward = transform.forward;
		forward.Normalize();
		Vector3 delta = pointOnPlane - transform.position;
		distance = Vector3.Dot(delta, forward);
		lookatPosition = transform.position + distance * forward;

		rotationX = transform.localEulerAngles.y;
		// Pitch is stored negated, and UpdateTransform negates it back.
		rotationY = -transform.localEulerAngles.x;
		rotationZ = transform.localEulerAngles.z;

		if(newScreenDistance > 0)
		{
			
		}
       

		if(dstDistanceWhenBeginScale > 0)
		{
			
		}		
	}


	/// <summary>
	/// Call after GetCurFromTransform so the targets equal the current pose and nothing eases
	/// afterwards.
	/// </summary>
	public void CopyFromCurToDst()
	{
		dstLookatPosition = lookatPosition;
		dstRotationY = rotationY;
		dstRotationX = rotationX;
		dstDistance = distance;
	}

    /// <summary>
    /// Gate for LateUpdate: nothing moves the camera until this is true. The Windows left-button
    /// path sets it and nothing here clears it.
    /// </summary>
    public bool IsRight = false;

   
	void UpdateDst_Android()
	{
		if (status == Status.None)
		{
			// Panning starts only on the frame a single touch begins.
			if (Input.touchCount == 1)
			{
                // 一个手指触摸屏幕，获取手指触摸屏幕的第一帧。平移开始。
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    status = Status.Moving;

                    mousePositionWhenBegin = Input.GetTouch(0).position;
                    dstLookAtWhenBegin = dstLookatPosition;
                }
			}
			else if (Input.touchCount == 2)
			{
				// A second finger landing starts a pinch and records the starting finger span.
				if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
				{
					status = Status.Scaling;

					screenDistanceWhenBeginScale = (Input.GetTouch(1).position-Input.GetTouch(0).position).magnitude;
					dstDistanceWhenBeginScale = dstDistance;
					mousePositionWhenBegin = Input.GetTouch(0).position;
					dstLookAtWhenBegin = dstLookatPosition;
				}
			}
			else if (Input.touchCount == 3)
			{
				// Three touches start rotating at once, with no Began check.
				status = Status.Rotating;
			}
		}


        // 旋转
		if (status == Status.Rotating)
		{
			// Any change in touch count returns to None, and a new gesture can start on the next
			// frame.
			if (Input.touchCount != 3)
			{
				status = Status.None;
			}
			else
			{
                // Uses the first touch's per-frame movement: a 10-pixel swipe at sensitivity 15
                // turns 10 × 15 × 0.1 = 15 degrees.
                dstRotationX += Input.GetTouch(0).deltaPosition.x * sensitivityX * 0.1f;
                dstRotationY += Input.GetTouch(0).deltaPosition.y * sensitivityY * 0.1f;
                dstRotationY = Mathf.Clamp(dstRotationY, minimumY, maximumY);
			}
		}
		else if (status == Status.Scaling)
		{
			if (Input.touchCount != 2)
			{
				status = Status.None;
			}
			else
			{
				// This is a local, so the newScreenDistance field is not updated here.
				float newScreenDistance = (Input.GetTouch(1).position-Input.GetTouch(0).position).magnitude;
				float t = newScreenDistance - screenDistanceWhenBeginScale;
				// The pinch only picks between two fixed poses. A wider span than at the start
				// selects this one; an equal or narrower span selects the other. Both use distance
				// 291.9.
				if(t > 0)//表示放大
				{
                    dstLookatPosition = new Vector3(11.77852f, 2.232972f, 16.63393f);
                    dstRotationY = -60.0f;
                    dstRotationX = 306.75f;
                    dstDistance = 291.9f;
				}
				else
				{
                    dstLookatPosition = new Vector3(16.05758f, -2.611189f, 16.63393f);
                    dstRotationY = -17.25f;
                    dstRotationX = 345f;
                    dstDistance = 291.9f;
				}
			}
		}
		else if (status == Status.Moving)
		{
			if (Input.touchCount != 1)
			{
				status = Status.None;
			}
			else
			{
				//右移是distanceDelta为负，左移则为正，上移为正，下移为负
				Vector2 distanceDelta = Input.GetTouch(0).position - mousePositionWhenBegin;
				
				// Converts the screen drag into world space along the camera's own up and right
				// axes.
				Vector3 deltaToWorld = transform.up * distanceDelta.y + transform.right * distanceDelta.x;
				
				// Subtracting makes the scene follow the finger: a 100-pixel drag to the right
				// moves the look point 5 units toward the camera's left.
				dstLookatPosition = dstLookAtWhenBegin - deltaToWorld * 0.05f;
			}
		}


    }

    void UpdateDst_Windows()
    {
        // The wheel changes the target distance by 10 per axis unit every frame, but this only
        // shows once IsRight is true.
        dstDistance -= Input.GetAxis("Mouse ScrollWheel") * 10;
        if (Input.GetMouseButton(0))
        {
            IsRight = true;

            dstRotationX += Input.GetAxis("Mouse X") * sensitivityX;
            dstRotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            dstRotationY = Mathf.Clamp(dstRotationY, minimumY, maximumY);
        }
    }

	void UpdateDst()
	{
        // Any other platform, the editor included, reads no input here.
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            UpdateDst_Windows();
        }
        else if (Application.platform== RuntimePlatform.Android)
        {
            UpdateDst_Android();
        }

		
	}

    void OnGUI()
    { 
    }



	void UpdateCur()
	{
		// Fixed per-frame factors, so the easing speed depends on frame rate. Easing rotationX
		// from 0 toward 100 gives 10, 19, 27.1 and so on, while distance jumps straight to its
		// target.
		lookatPosition = Vector3.Lerp(lookatPosition, dstLookatPosition, 0.2f);
		rotationX = Mathf.Lerp(rotationX, dstRotationX, 0.1f);
		rotationY = Mathf.Lerp(rotationY, dstRotationY, 0.1f);
		// Roll always eases back to zero.
		rotationZ = Mathf.Lerp(rotationZ, 0, 0.1f);
		distance = dstDistance;

        
	}	

	void UpdateTransform()
	{

        // Pitch is negated here, so a positive rotationY tilts the camera upward.
        transform.localEulerAngles = new Vector3(-rotationY, rotationX, rotationZ);

        transform.position = lookatPosition; 
        // Translate works in local space, so the look point ends up distance units straight ahead
        // of the camera.
        transform.Translate(-Vector3.forward * distance); 
	}

	void LateUpdate()
	{
		UpdateDst();

        if (IsRight == false)
        {
            return;
        }
                
		UpdateCur();
		UpdateTransform();

	}

	// Use this for initialization
	void Start()
	{
		// Keeps physics from rotating the camera away from the pose set in code.
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;

		// Copies the dst values straight into the current ones, so the first frame does not ease
		// in from zero.
		lookatPosition = dstLookatPosition;
		rotationX = dstRotationX;
		rotationY = dstRotationY;
		rotationZ = 0; 
		distance = dstDistance;

		UpdateTransform();


	}
}
