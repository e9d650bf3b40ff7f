/*
 * Pays out the chest after a spelling level. Init picks a tier, draws coins from GameTreasure
 * entries 0 to 2 and shows the amount in CoinText. It then adds the coins to
 * Constants.gameData.coin and dispatches gameData. NextBtn and HomeBtn close this window before
 * calling NextLevel or GotoHome on the SpellSuccessWindow found by type; BackBtn only closes.
 */
using DG.Tweening;
using Game.Module;
using Game.View;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 开宝箱界面(拼字闯关成功)
/// </summary>
public class OpenTreasureBoxSpellWindow : BaseWindow
{
    /// <summary>
    /// UI动画脚本
    /// </summary>
    private UIRotate UIRotate;
    public OpenTreasureBoxSpellWindow() : base()
    {
        selfType = WindowType.OpenTreasureBoxSpellWindow;

        scenesType = ScenesType.None;

        resident = false;

        // The prefab is the one shared by all four chest windows.
        resName = "TreasureBoxWindow/OpenTreasureBoxWindow";
    }

    public void Init()
    {
        int coin = 0;
        // Because the int Random.Range leaves out its maximum, rnd is 1 to 99, split 60, 30 and 9
        // across the tiers. A roll of 30 draws from entry 0, with coins from min up to max minus
        // one.
        int rnd = Random.Range(1, 100);
        //宝箱内能拿到的金币数量根据概率倾向来定义
        if (rnd > 0 && rnd < 61)
        {
            //1-60区间(均衡型)
            coin = Random.Range(Constants.GameTreasureList.GameTreasure[0].min, Constants.GameTreasureList.GameTreasure[0].max);
        }
        else if (rnd > 60 && rnd < 91)
        {
            //61-90之间(偏少型)
            coin = Random.Range(Constants.GameTreasureList.GameTreasure[1].min, Constants.GameTreasureList.GameTreasure[1].max);
        }
        else if (rnd > 90 && rnd < 101)
        {
            //91-100之间(偏高型)
            coin = Random.Range(Constants.GameTreasureList.GameTreasure[2].min, Constants.GameTreasureList.GameTreasure[2].max);
        }
        // CoinText lives under this window, so Init has to come after OpenWindow; 12 coins show as
        // "+ 12".
        Helper.TransformHelper.FindChildByName(transform, "CoinText").GetComponent<Text>().text = string.Format("+ {0}", coin);
        // The total changes in memory, and the dispatch lets gameData listeners update.
        Constants.gameData.coin += coin;
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.gameData);
    }
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        ModuleManager.Instance.animationManager.OpenWindowAnimation(Helper.TransformHelper.FindChildByName(transform, "BG"));
    }

    protected override void OnAddListener()
    {
        base.OnAddListener();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
        for (int i = 0; i < buttonList.Length; i++)
        {
            if (buttonList[i].name == "NextBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    // The chest closes first; SpellSuccessWindow, fetched by type, then opens the
                    // next level.
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ((SpellSuccessWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.SpellSuccessWindow)).NextLevel();
                });
            }
            else if (buttonList[i].name == "HomeBtn")
            {
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                    ((SpellSuccessWindow)ModuleManager.Instance.windowManager.GetWindow(WindowType.SpellSuccessWindow)).GotoHome();
                });
            }
            else if (buttonList[i].name == "BackBtn")
            {
                // Back closes only the chest, leaving the success window as it is.
                buttonList[i].onClick.AddListener(() =>
                {
                    ModuleManager.Instance.windowManager.CloseWindow(selfType);
                });
            }
        }
    }
}
