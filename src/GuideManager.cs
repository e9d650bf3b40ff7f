/*
 * Reads the guide flags from the file guide into Constants.guide, using a new Guide when no file
 * exists, and writes them back.
 */
namespace Game.Module
{
    /// <summary>
    /// 新手引导标记的读写
    /// </summary>
    public class GuideManager
    {
        public void ReadGuide()
        {
            Constants.guide = ModuleManager.Instance.iOManager.ReadToObjectFromFile<Guide>("guide") ?? new Guide();
        }

        public void WriteGuide()
        {
            ModuleManager.Instance.iOManager.SaveToFile("guide", Constants.guide);
        }
    }
}
