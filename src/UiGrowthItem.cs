/*
 * Inspector-filled widgets for one growth reward row, plus its team level.
 */
using UnityEngine;
using UI;


public class UiGrowthItem : MonoBehaviour
{
	public UILabel title;
	public UILabel level;
	public UILabel diamonds;
	public GameObject LingQuButton;
	public GameObject CannotLingQu;
	public GameObject HasLingQu;

	public int teamLevel;

}
