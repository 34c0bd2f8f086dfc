/*
 * Holds the diamond, coin and crit labels that UiDiamondToCoin fills for one result.
 */
using UnityEngine;

public class UiDiamondToCoinItem : MonoBehaviour {

	public UILabel lbdiamondnum;
	public UILabel lbcoinnum;
	public UILabel lbbaoji;
}
