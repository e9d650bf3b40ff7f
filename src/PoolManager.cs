/*
 * Two pools keyed by string. Each pool is a list plus a count of entries handed out since the last
 * collect. Create returns the entry at that count, adds one when the list runs out, and moves the
 * count on. Collect resets the count to 0, so the next round reuses the same entries in the same
 * order. Objects cannot be released one at a time; a key's objects return all at once. Because
 * ComponentsScriptsPoolManager works the same way, the nth script under a key pairs with the nth
 * GameObject under that key when both are collected together.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Module
{
    /// <summary>
    /// 物体对象池，按key先进先出复用，回收时全部隐藏
    /// </summary>
    public class PoolManager
    {
        private Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();
        /// <summary>
        /// Counts the entries of each key handed out since the last collect. It is also the index
        /// of the next entry to hand out.
        /// </summary>
        private Dictionary<string, int> used = new Dictionary<string, int>();

        public GameObject CreateObject(string key, GameObject template, Transform parent)
        {
            if (!pools.ContainsKey(key))
            {
                pools.Add(key, new List<GameObject>());
                used.Add(key, 0);
            }
            List<GameObject> pool = pools[key];
            int index = used[key];
            if (index >= pool.Count)
            {
                // Adds an empty slot so the index exists; the check below then fills it.
                pool.Add(null);
            }
            // Unity treats a destroyed object as equal to null, so a pooled object destroyed
            // elsewhere is created again in the same slot.
            if (pool[index] == null)
            {
                // Only a new slot uses this call's template; later calls with another template
                // under the same key get the old object.
                pool[index] = Object.Instantiate(template);
            }
            GameObject go = pool[index];
            used[key] = index + 1;
            // For example, three creates fill slots 0 to 2 and the count becomes 3. A collect
            // hides all three and sets the count to 0. Two creates after that reuse slots 0 and 1,
            // while slot 2 stays hidden.
            go.transform.SetParent(parent, false);
            go.SetActive(true);
            return go;
        }

        public void CollectObjectByKey(string key)
        {
            if (!pools.ContainsKey(key))
            {
                return;
            }
            foreach (GameObject go in pools[key])
            {
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
            // The objects stay in the pool, hidden and under their last parent, until they are
            // handed out again.
            used[key] = 0;
        }
    }

    /// <summary>
    /// 界面脚本对象池，和PoolManager一样先进先出，保证脚本和物体一一对应
    /// </summary>
    public class ComponentsScriptsPoolManager
    {
        private Dictionary<string, List<Helper.ComponentScript>> pools = new Dictionary<string, List<Helper.ComponentScript>>();
        private Dictionary<string, int> used = new Dictionary<string, int>();

        public T CreateScripts<T>(string key) where T : Helper.ComponentScript, new()
        {
            if (!pools.ContainsKey(key))
            {
                pools.Add(key, new List<Helper.ComponentScript>());
                used.Add(key, 0);
            }
            List<Helper.ComponentScript> pool = pools[key];
            int index = used[key];
            if (index >= pool.Count)
            {
                // A new script is built only for a new slot; a reused one keeps the field values
                // from its last use.
                pool.Add(new T());
            }
            used[key] = index + 1;
            return (T)pool[index];
        }

        public void CollectObjectByKey(string key)
        {
            if (used.ContainsKey(key))
            {
                // Only the count is reset; the scripts themselves are left as they are.
                used[key] = 0;
            }
        }
    }
}
