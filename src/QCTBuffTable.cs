using UnityEngine;
using UnityEngine.UI;

//! 古钱塔
public class QCTBuffTable : Table<QCTBuffData>
{
}
