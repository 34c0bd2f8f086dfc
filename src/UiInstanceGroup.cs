/*
 * An Inspector-filled holder pairing an ImgId string with GameObjects.
 */
using UnityEngine;

public class UiInstanceGroup : MonoBehaviour {

	public string ImgId;
	public GameObject[] InstanceGroup;
}
