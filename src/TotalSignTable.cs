using UnityEngine;
using UnityEngine.UI;

//! 签到累计领取
public class TotalSignTable : Table<TotalSignData>
{
}
