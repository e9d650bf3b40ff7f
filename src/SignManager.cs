/*
 * ReadSing fills Constants.todaySign from the file todaySign but does not write it; WriteSign
 * saves it. On a new local date, the signed flag is cleared so the player can sign again. A full
 * streak also restarts then, while in this code a skipped day leaves signDays unchanged.
 */
using System;

namespace Game.Module
{
    /// <summary>
    /// 签到数据的读写。新的一天可以再签，7天签满后重新开始
    /// </summary>
    public class SignManager
    {
        public void ReadSing()
        {
            TodaySign sign = ModuleManager.Instance.iOManager.ReadToObjectFromFile<TodaySign>("todaySign") ?? new TodaySign();
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // For example, a save from yesterday with signDays 7 reads today as signDays 0 and
            // todayIsSign false, while signDays 3 stays 3.
            if (sign.today != today)
            {
                sign.today = today;
                sign.todayIsSign = false;
                if (sign.signDays >= 7)
                {
                    sign.signDays = 0;
                }
            }
            Constants.todaySign = sign;
        }

        public void WriteSign()
        {
            ModuleManager.Instance.iOManager.SaveToFile("todaySign", Constants.todaySign);
        }
    }
}
