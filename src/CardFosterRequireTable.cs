using UnityEngine;
using UnityEngine.UI;

//! 卡牌培养需求
public class CardFosterRequireTable : Table<CardFosterRequireData>
{
}
