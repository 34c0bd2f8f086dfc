/*
 * A MonoBehaviour whose Start and Update methods do nothing.
 */
using UnityEngine;

public class HeroCard2 : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}
