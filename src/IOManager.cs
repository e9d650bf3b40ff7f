/*
 * Stores each object as LitJson text in a file under persistentDataPath, named by the given key
 * with no extension. Reading a missing file gives default(T), which the managers replace with new
 * objects.
 */
using System.IO;
using LitJson;
using UnityEngine;

namespace Game.Module
{
    /// <summary>
    /// 存档读写，文件放在persistentDataPath下
    /// </summary>
    public class IOManager
    {
        public void SaveGameData()
        {
            SaveToFile("gameData", Constants.gameData);
        }

        public void SaveToFile(string fileName, object obj)
        {
            // Creating a directory that already exists does nothing, so this is harmless on every
            // save.
            Directory.CreateDirectory(Application.persistentDataPath);
            // Each save rewrites the whole file.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), JsonMapper.ToJson(obj));
        }

        /// <summary>
        /// 文件不存在时返回null
        /// </summary>
        public T ReadToObjectFromFile<T>(string fileName)
        {
            string path = Path.Combine(Application.persistentDataPath, fileName);
            if (!File.Exists(path))
            {
                return default(T);
            }
            // Text that LitJson cannot parse makes it throw, and nothing here catches that.
            return JsonMapper.ToObject<T>(File.ReadAllText(path));
        }
    }
}
