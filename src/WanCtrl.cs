/*
 * Controls the fourth stage, a puzzle built from a prefab and a captured picture of the Word. Init
 * loads the "Board Mosaic" prefab, stores a 600 by 600 texture from CameraPictureManager, and
 * subscribes SuccessFinish to EventId.LiteracySuccess. Open creates and shows the puzzle object,
 * and Update limits UI raycasts while it is visible. On success, LiteratacySuccessWindow opens for
 * the same item.
 */
using Game.Const;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WanCtrl : Singleton<WanCtrl>
{
    private Transform transform;
    private int index;
    private List<LiteracyPractice> list;
    private GameObject pintuGo;
    private GameObject goPre;
    private GraphicRaycaster raycaster;

    public void Init(Transform transform, int index, List<LiteracyPractice> list)
    {
        this.transform = transform;
        this.list = list;
        this.index = index;
        InitUI();
    }

    public Texture2D texture2D { get; private set; }
    private void InitUI()
    {
        goPre = ModuleManager.Instance.resManager.LoadPinTuGo("Board Mosaic");
        raycaster = Object.FindObjectOfType<GraphicRaycaster>();

        texture2D = CameraPictureManager.Instance.CameraCapture(new Rect(0, 0, 600, 600),list[index].Word);

        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.LiteracySuccess);
        // Removing the listener first keeps a single SuccessFinish subscription when Init runs
        // again.
        ModuleManager.Instance.gameDataEvent.AddEventListener(EventId.LiteracySuccess, SuccessFinish);
    }

    public void Open()
    {
        transform.gameObject.SetActive(true);
        // Instantiates the puzzle object only on the first Open; later calls reuse it.
        if (pintuGo == null)
        {
            pintuGo = Object.Instantiate(goPre);
            pintuGo.transform.localPosition = new Vector3(0, -100, 0);

        }
        PintuGOActive(true);
    }

    public void Close()
    {
        transform.gameObject.SetActive(false);
        if (pintuGo != null)
        {
            PintuGOActive(false);

        }
    }

    public void PintuGOActive(bool active)
    {
        if (pintuGo != null)
        {
            pintuGo.SetActive(active);

        }
    }

    public void DestroyPinTuGO()
    {
        Object.Destroy(pintuGo);
        raycaster.enabled = true;
    }

    /// <summary>
    /// Open must have run before this is called on tab 3, because pintuGo is read without a null
    /// check. The GraphicRaycaster is enabled only when the pointer is in the top 18% of the
    /// screen: with a height of 1000, y 900 gives 0.9 and enables it, while y 500 disables it.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (Singleton<LiteratacyTopButtonManager>.Instance.currentProgress != 3) return;
        if (!pintuGo.gameObject.activeSelf) return;
        float h = Input.mousePosition.y/Screen.height;
        if (h> 0.82f)
        {
            raycaster.enabled = true;
        }
        else
        {
            raycaster.enabled = false;
        }
    }

    /// <summary>
    /// Fires LiteratacyGuideWan and then removes its listeners. It then closes LiteracyWindow and
    /// passes list[index] and index to the success window.
    /// </summary>
    private void SuccessFinish(string str)
    {
        ModuleManager.Instance.gameDataEvent.Dispatch(EventId.LiteratacyGuideWan);
        ModuleManager.Instance.gameDataEvent.RemoveEventListener(EventId.LiteratacyGuideWan);
        ModuleManager.Instance.windowManager.CloseWindow(WindowType.LiteracyWindow);
        LiteratacySuccessWindow literatacySuccessWindow = (LiteratacySuccessWindow)ModuleManager.Instance.windowManager.OpenWindow(WindowType.LiteratacySuccessWindow);
        literatacySuccessWindow.Init(list[index],index);
    }
}
