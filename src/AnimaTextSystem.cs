/*
 * Moves its object left along local x at speed units per second while IsMove is set. Once x drops
 * below minx it resets to maxx, stops moving, clears the item's IsRuning flag, and hides itself
 * and objHeiDi.
 */
using UnityEngine;
using Client.Data;

public class AnimaTextSystem : MonoBehaviour
{
	public GameObject objHeiDi;
	public bool IsMove;
	public float speed = 5.0f;
	public float minx = 10.0f;
	public float maxx = 100.0f;

	public TvItemData m_itemData;

	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (IsMove == false)
			return;


		Vector3 tempPos = transform.localPosition;
		tempPos.x -= speed * Time.deltaTime;


		if (tempPos.x < minx)
		{
			tempPos.x = maxx;

			//停止移动

			IsMove = false;

			if (m_itemData != null)
			{
				m_itemData.IsRuning = false;
			}

			gameObject.SetActive (false);

			objHeiDi.SetActive (false);
		}

		transform.localPosition = tempPos;



	}
}
