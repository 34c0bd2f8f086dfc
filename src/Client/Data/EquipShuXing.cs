using UnityEngine;
namespace Client.Data
{
    public class EquipShuXing
    {
        /// <summary>
        /// 对应属性编号
        /// </summary>
        public int type;
        /// <summary>
        /// 对应属性名称
        /// </summary>
        public string ShuXingName;
        /// <summary>
        /// 对应属性值
        /// </summary>
        public int value;
    }
}
