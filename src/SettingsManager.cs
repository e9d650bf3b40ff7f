/*
 * Reads settings from the file settings into Constants.settings, using a default Settings when no
 * file exists, and writes them back.
 */
namespace Game.Module
{
    /// <summary>
    /// 设置的读写，没有存档时用默认设置
    /// </summary>
    public class SettingsManager
    {
        public void ReadSettings()
        {
            Constants.settings = ModuleManager.Instance.iOManager.ReadToObjectFromFile<Settings>("settings") ?? new Settings();
        }

        public void WriteSettings()
        {
            ModuleManager.Instance.iOManager.SaveToFile("settings", Constants.settings);
        }
    }
}
