/*
 * Drives the splash screen. SplashLoading fills a progress bar and animates a dotted label while,
 * in the same call, it loads the initValue and tiku configs, creates or reads the save, and parses
 * each config table into static fields on Constants. The constructor calls OnEnter, which starts
 * two coroutines on ModuleManager and does all the loading before returning, so the tables are
 * ready before the bar fills. When the text coroutine sees the bar at 1, it calls OnExit, which
 * closes SplashWindow and opens IndexWindow.
 */
using Game.View;
using Helper;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base class for loading phases, with empty OnEnter, OnUpdate and OnExit hooks for subclasses to
/// override.
/// </summary>
public class LoadingInterface
{
    public virtual void OnEnter()
    {

    }

    public virtual void OnUpdate()
    {

    }

    public virtual void OnExit()
    {

    }
}
public class SplashLoading : LoadingInterface
{
    private Slider slider;
    private Text loadingText;
    string[] loadingStr = { "加载中.", "加载中. .", "加载中. . ." };
    /// <summary>
    /// The text coroutine reuses this single WaitForSeconds instead of allocating one per step.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(0.1f);
    /// <summary>
    /// The transform must hold a child named "Loading" with a Slider and a child named
    /// "LoadintText" with a Text; the names are looked up exactly as written.
    /// </summary>
    public SplashLoading(Transform SplashWindowTran)
    {
        slider = TransformHelper.FindChildByName(SplashWindowTran, "Loading").GetComponent<Slider>();
        loadingText = TransformHelper.FindChildByName(SplashWindowTran, "LoadintText").GetComponent<Text>();
        OnEnter();
    }

    /// <summary>
    /// Adds 0.01 once per frame after the first yield, so the bar reaches 1 after about 100 frames,
    /// independent of the synchronous loading done in OnEnter.
    /// </summary>
    private IEnumerator UpdateProgressSlider()
    {
        while (slider.value < 1)
        {
            yield return null;
            slider.value += 0.01f;
        }
    }

    private IEnumerator UpdateProgressText()
    {
        int index = 0;
        // Both coroutines test the same slider, so this loop ends within 0.1 seconds of the bar
        // filling and then calls OnExit.
        while (slider.value < 1)
        {
            yield return wait;
            // Cycles the three dot patterns, one every 0.1 seconds.
            loadingText.text = loadingStr[index % loadingStr.Length];
            index++;
        }
        OnExit();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        MonoSingleton<ModuleManager>.Instance.StartCoroutine(UpdateProgressSlider());
        MonoSingleton<ModuleManager>.Instance.StartCoroutine(UpdateProgressText());
        //读取配置文件
        Constants.initValue = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig("initValue");
        Constants.tiku = MonoSingleton<ModuleManager>.Instance.resManager.LoadConfig("tiku");
        //读取游戏存档
        if (!PlayerPrefs.HasKey("isFirstOpenGame"))
        {
            InitValue();
        }
        else
        {
            Constants.gameData = MonoSingleton<ModuleManager>.Instance.iOManager.ReadToObjectFromFile<GameData>("gameData");
        }
        // This runs after either branch, so maxPower matches the save's own maXPower value.
        Constants.maxPower = Constants.gameData.maXPower;
        // Tiku needs Constants.tiku and the other table parsers need Constants.initValue, so these
        // calls must stay after the two LoadConfig lines.
        Tiku();
        GameBreakthrough();
        GameTreasure();
        SigninConfigurationList();
        DailyTask();
        //读取设置数据
        ReadSettings();
        //读取每日任务数据
        ReadDailyTask();
        //读取今日签到数据
        ReadTodaySign();
        //读取引导数据
        ReadGuide();
        //游戏解锁
        GameUnlockList();
        //道具配置
        PropsConfigList();
    }

    private void ReadSettings()
    {
        MonoSingleton<ModuleManager>.Instance.settingsManager.ReadSettings();
    }

    private void ReadDailyTask()
    {
        MonoSingleton<ModuleManager>.Instance.dailyTaskManager.ReadDailyTask();
    }
    private void ReadTodaySign()
    {
        MonoSingleton<ModuleManager>.Instance.signManager.ReadSing();
    }

    private void ReadGuide()
    {
        MonoSingleton<ModuleManager>.Instance.guideManager.ReadGuide();
    }

    /// <summary>
    /// Reached from UpdateProgressText when the bar is full; swaps the splash for the index window.
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
        // Stops the coroutines on WindowManager. The loading coroutines run on ModuleManager and end
        // by themselves.
        WindowManager.Instance.StopAllCoroutines();
        MonoSingleton<ModuleManager>.Instance.windowManager.CloseWindow(WindowType.SplashWindow);
        MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.IndexWindow);
    }

    private void InitValue()
    {
        // initValue holds an InitialValueSetting array that is read by position: 0 coin, 1 power,
        // 2 tips, 3 jumps, 4 video power reward, 5 video coin reward. Reordering the config
        // therefore changes which value lands in which field.
        JsonData initj = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<JsonData>(Constants.initValue);
        JsonData ivs = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<JsonData>(initj["InitialValueSetting"].ToJson());
        InitialValueSetting jinbi = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<InitialValueSetting>(ivs[0].ToJson());
        InitialValueSetting tili = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<InitialValueSetting>(ivs[1].ToJson());
        InitialValueSetting tishi = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<InitialValueSetting>(ivs[2].ToJson());
        InitialValueSetting tiaoguo = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<InitialValueSetting>(ivs[3].ToJson());
        InitialValueSetting shipinpower = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<InitialValueSetting>(ivs[4].ToJson());
        InitialValueSetting shipincoin = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<InitialValueSetting>(ivs[5].ToJson());
        Constants.gameData = new GameData
        {
            coin = jinbi.InitialValue,
            power = tili.InitialValue,
            tips = tishi.InitialValue,
            jumps = tiaoguo.InitialValue,
            watchVideoRewardPower = shipinpower.InitialValue,
            watchVideoRewardCoin = shipincoin.InitialValue,
            spellBreakThroughCount = 1,
            LiteracyType1BreakThroughCount = 1,
            LiteracyType2BreakThroughCount = 1,
            LiteracyType3BreakThroughCount = 1,
            SeePictureType1BreakThroughCount = 1,
            SeePictureType2BreakThroughCount = 1,
            SeePictureType3BreakThroughCount = 1,
            InterestingQuestionBreakThroughCount = 1,
            treasureBoxProgress = 0
        };
        // The power entry's Upperlimit becomes both the stored maximum and the runtime
        // Constants.maxPower.
        Constants.gameData.maXPower = tili.Upperlimit;
        Constants.maxPower = Constants.gameData.maXPower;
        MonoSingleton<ModuleManager>.Instance.iOManager.SaveGameData();
        // The key is written only after SaveGameData, so the next launch takes the read-from-file
        // branch.
        PlayerPrefs.SetString("isFirstOpenGame", "true");
    }

    private void Tiku()
    {
        StrongestSpelList strList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<StrongestSpelList>(Constants.tiku);
        Constants.StrongestSpelList = strList;
        Print.Log(strList.StrongestSpelling[0].Pic1);
        Print.Log(strList.StrongestSpelling[0].Pic2);
        Print.Log(strList.StrongestSpelling[0].Pic3);
        // The same tiku text is deserialized several times, once per list type.
        LiteracyPracticeList practiceList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<LiteracyPracticeList>(Constants.tiku);
        Constants.literacyPracticeList = practiceList;
        // Fresh lists are created before the split, so each call starts from empty buckets.
        // Entries whose Type is not 1, 2 or 3 stay only in LiteracyPractice.
        practiceList.Type1 = new List<LiteracyPractice>();
        practiceList.Type2 = new List<LiteracyPractice>();
        practiceList.Type3 = new List<LiteracyPractice>();
        for (int i = 0; i < practiceList.LiteracyPractice.Count; i++)
        {
            LiteracyPractice lp = practiceList.LiteracyPractice[i];
            if (lp.Type == 1)
            {
                practiceList.Type1.Add(lp);
            }
            else if (lp.Type == 2)
            {
                practiceList.Type2.Add(lp);
            }
            else if (lp.Type == 3)
            {
                practiceList.Type3.Add(lp);
            }
        }
        SeePicturesList seePicturesList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<SeePicturesList>(Constants.tiku);
        Constants.seePicturesList = seePicturesList;
        foreach (var item in seePicturesList.SeePicturesOracle)
        {
            // Each source list is copied into SeePicture entries whose Type marks the source:
            // SeePicturesOracle gives 1, SeePicturesAnimal 2 and SeePictureWord 3.
            SeePicture sp = new SeePicture
            {
                Id = item.Id,
                FileName = item.FileName,
                ziduan1 = item.ziduan1,
                ziduan2 = item.ziduan2,
                ziduan3 = item.ziduan3,
                ziduan4 = item.ziduan4,
                RightAnswer = item.RightAnswer,
                Type = 1,
            };
            seePicturesList.Type1.Add(sp);
        }
        foreach (var item in seePicturesList.SeePicturesAnimal)
        {
            SeePicture sp = new SeePicture
            {
                Id = item.Id,
                FileName = item.FileName,
                ziduan1 = item.ziduan1,
                ziduan2 = item.ziduan2,
                ziduan3 = item.ziduan3,
                ziduan4 = item.ziduan4,
                RightAnswer = item.RightAnswer,
                Type = 2,
            };
            seePicturesList.Type2.Add(sp);
        }
        foreach (var item in seePicturesList.SeePictureWord)
        {
            SeePicture sp = new SeePicture
            {
                Id = item.Id,
                FileName = item.FileName,
                ziduan1 = item.ziduan1,
                ziduan2 = item.ziduan2,
                ziduan3 = item.ziduan3,
                ziduan4 = item.ziduan4,
                RightAnswer = item.RightAnswer,
                Type = 3,
            };
            seePicturesList.Type3.Add(sp);
        }
        Constants.InterestingQuestionList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<InterestingQuestionList>(Constants.tiku);
    }

    private void GameBreakthrough()
    {
        // Each table parser reads the whole initValue text into its own list type and stores it on
        // Constants. Windows index these lists later, such as GameUnlock[1], PropsConfig[1] and
        // PropsConfig[2].
        Constants.GameBreakthroughList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<GameBreakthroughList>(Constants.initValue);
    }

    private void GameTreasure()
    {
        Constants.GameTreasureList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<GameTreasureList>(Constants.initValue);
    }

    private void DailyTask()
    {
        Constants.DailyTaskList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<DailyTaskList>(Constants.initValue);
    }

    private void GameUnlockList()
    {
        Constants.GameUnlockList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<GameUnlockList>(Constants.initValue);
    }
    private void PropsConfigList()
    {
        Constants.PropsConfigList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<PropsConfigList>(Constants.initValue);
    }
    private void SigninConfigurationList()
    {
        Constants.SigninConfigurationList = MonoSingleton<ModuleManager>.Instance.jsonManager.JsonToObject<SigninConfigurationList>(Constants.initValue);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }
}
