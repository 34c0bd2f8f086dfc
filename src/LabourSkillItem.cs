/*
 * Defines a skill row component that holds references to its buttons, labels, icon, progress
 * slider and max-level marker, all assigned externally.
 */
using UnityEngine;
using Client.Data;
using Common;

public class LabourSkillItem : MonoBehaviour
{
    public GameObject shengJiButton;
    public GameObject changeButton;
    public UILabel skillName;
    public UILabel dengJi;
    public UILabel miaoShu;
    public UISprite icon;
    public UILabel status;
    public UILabel nextLevel;
    public UISlider sliderValue;
    public UILabel labelValue;
    public GameObject objMax;
}
