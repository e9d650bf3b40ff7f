/*
 * FindChildByName searches depth-first and returns the first match in pre-order, and Transform
 * enumeration includes inactive children. For example, with children A (holding BG) then BG, the
 * BG inside A is returned. ComponentScript is the base type that the pooled scripts must derive
 * from.
 */
using UnityEngine;

namespace Helper
{
    public static class TransformHelper
    {
        /// <summary>
        /// 按名字在所有子物体里找，隐藏的也找，找不到返回null
        /// </summary>
        public static Transform FindChildByName(this Transform parent, string name)
        {
            if (parent == null || string.IsNullOrEmpty(name))
            {
                return null;
            }
            foreach (Transform child in parent)
            {
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindChildByName(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 对象池里复用的界面脚本基类
    /// </summary>
    public class ComponentScript
    {
    }
}
