/*
 * Keeps today's task progress and the claim state of reward boxes in the file dailyTask through
 * IOManager. ReadDailyTask must run before the other methods, because they use the save field it
 * sets. It drops a save from any other local date, clearing the box states as well, and shares
 * todayProgress through Constants. AddProgress records box states and writes the file. Every
 * AddProgress call then broadcasts the number of unclaimed boxes on gameDataEvent.
 */
using System;
using System.Collections.Generic;

namespace Game.Module
{
    /// <summary>
    /// 每日任务：今日进度和宝箱领取状态，换了一天就重新开始
    /// </summary>
    public class DailyTaskManager
    {
        /// <summary>
        /// 存档内容。rewards里false是宝箱可领，true是已领
        /// </summary>
        public class DailyTaskSave
        {
            public TodayProgress todayProgress;
            public Dictionary<string, bool> rewards = new Dictionary<string, bool>();
        }

        private DailyTaskSave save;

        public void ReadDailyTask()
        {
            save = ModuleManager.Instance.iOManager.ReadToObjectFromFile<DailyTaskSave>("dailyTask");
            // The date is compared as a local "yyyy-MM-dd" string, so the first read after local
            // midnight starts fresh with empty rewards.
            if (save == null || save.todayProgress == null || save.todayProgress.today != DateTime.Now.ToString("yyyy-MM-dd"))
            {
                save = new DailyTaskSave { todayProgress = new TodayProgress() };
            }
            // From here on, changes made through Constants.todayProgress also change the save,
            // because both hold one object.
            Constants.todayProgress = save.todayProgress;
        }

        public void WriteDailyTask()
        {
            // Reassigning here also picks up a todayProgress that other code has replaced in
            // Constants since the last read.
            save.todayProgress = Constants.todayProgress;
            ModuleManager.Instance.iOManager.SaveToFile("dailyTask", save);
        }

        /// <summary>
        /// isReward为false表示宝箱可领，true表示已领
        /// </summary>
        public void AddProgress(string key, bool isReward)
        {
            // A new key stored as false becomes claimable and is saved. Passing true marks any key
            // as claimed. Passing false for a key already present changes nothing, so a claimed
            // box is never made claimable again.
            if (isReward || !save.rewards.ContainsKey(key))
            {
                save.rewards[key] = isReward;
                WriteDailyTask();
            }
            GetReadyRewardCount();
        }

        public bool GetIsRewardByKey(string key)
        {
            bool isReward;
            // An unknown key counts as not claimed, just like a claimable one.
            return save.rewards.TryGetValue(key, out isReward) && isReward;
        }

        /// <summary>
        /// 统计可领没领的宝箱，派发给首页角标
        /// </summary>
        public void GetReadyRewardCount()
        {
            int count = 0;
            foreach (bool isReward in save.rewards.Values)
            {
                if (!isReward)
                {
                    count++;
                }
            }
            // The count goes out as a decimal string, for example "2", because listeners take a
            // string payload.
            ModuleManager.Instance.gameDataEvent.Dispatch(EventId.TaskRewardCount, count.ToString());
        }
    }
}
