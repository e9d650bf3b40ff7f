/*
 * Base for lazily created UI windows. The first Open or PreLoad instantiates the prefab from
 * Resources/Prefabs/resName and places it under the Canvas layer for scenesType; creation then
 * runs Awake followed by RegisterUIEvent. Open shows the window and runs OnEnable then
 * OnAddListener only when it was hidden. Close undoes these in reverse order, then hides a
 * resident window or destroys any other. A destroyed window is built again on its next Open, so
 * Awake and RegisterUIEvent run once per instantiation, not once per object. Subclass constructors
 * set resName, scenesType, selfType and resident before any of this runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.View
{
    /// <summary>
    /// 窗口分组，Tips窗口放在上面一层
    /// </summary>
    public enum ScenesType
    {
        /// <summary>
        /// Layer() uses each value as the layer's sibling index under Canvas, so a later member is
        /// drawn above earlier ones: None is 0 and Tips is 1.
        /// </summary>
        None,
        Tips
    }

    /// <summary>
    /// 窗口基类。第一次打开时加载预制体，Awake和RegisterUIEvent只在创建时跑一次，每次打开跑OnEnable
    /// </summary>
    public class BaseWindow
    {
        /// <summary>
        /// Null means the prefab is not instantiated, either not yet or after a destroying Close;
        /// Open and PreLoad test this.
        /// </summary>
        protected Transform transform;
        /// <summary>
        /// Path under Resources/Prefabs; it may hold folders, and only the part after the last '/'
        /// becomes the object's name.
        /// </summary>
        protected string resName;
        /// <summary>
        /// When true, Close(false) only deactivates the object and keeps it; Close(true) destroys
        /// it anyway.
        /// </summary>
        protected bool resident;
        /// <summary>
        /// Tracks whether OnEnable and OnAddListener have run without their matching Close hooks.
        /// This is separate from whether the GameObject is active.
        /// </summary>
        protected bool visible;
        protected WindowType selfType;
        protected ScenesType scenesType;
        /// <summary>
        /// Filled by the base Awake with every Button under the window, inactive ones included;
        /// subclasses must call base.Awake before using it.
        /// </summary>
        protected Button[] buttonList;

        public BaseWindow()
        {
        }

        protected static T Instantiate<T>(T original) where T : Object
        {
            return Object.Instantiate(original);
        }

        public ScenesType GetScenesType()
        {
            return scenesType;
        }

        public bool IsVisible()
        {
            return visible;
        }

        /// <summary>
        /// 打开窗口，已经显示的只放到最上面
        /// </summary>
        public void Open()
        {
            if (transform == null)
            {
                Create();
            }
            // Runs even when the window is already visible, so opening it again only moves it to
            // the front within its layer.
            transform.SetAsLastSibling();
            // This guard keeps OnEnable and OnAddListener from running twice for one showing.
            if (!visible)
            {
                transform.gameObject.SetActive(true);
                visible = true;
                OnEnable();
                OnAddListener();
            }
        }

        /// <summary>
        /// 关闭窗口，常驻的隐藏，其他的销毁
        /// </summary>
        public void Close(bool isDestroy)
        {
            // A window that was never shown, or only preloaded, skips the disable hooks here but
            // is still hidden or destroyed below.
            if (visible)
            {
                visible = false;
                OnRemoveListener();
                OnDisable();
            }
            if (transform == null)
            {
                return;
            }
            // For example, a resident window closed with false keeps its instance and its
            // buttonList, and its next Open runs OnEnable again but not Awake.
            if (resident && !isDestroy)
            {
                transform.gameObject.SetActive(false);
            }
            else
            {
                Object.Destroy(transform.gameObject);
                // Clearing the field makes the next Open call Create again, which reloads the
                // prefab and re-registers UI events.
                transform = null;
            }
        }

        /// <summary>
        /// 预加载，创建好但不显示
        /// </summary>
        public void PreLoad()
        {
            if (transform == null)
            {
                Create();
                // Leaves visible false, so a later Open still activates the window and runs
                // OnEnable and OnAddListener. Calling PreLoad on an existing instance does
                // nothing.
                transform.gameObject.SetActive(false);
            }
        }

        private void Create()
        {
            // If no prefab exists at this path, Resources.Load gives null and Object.Instantiate
            // throws.
            GameObject go = Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + resName));
            // For example, "NotEnoughWindow/NoAdWindow" gives "NoAdWindow". A path without '/'
            // gives -1 + 1 = 0, which keeps the whole name.
            go.name = resName.Substring(resName.LastIndexOf('/') + 1);
            // Passing false keeps the prefab's local layout instead of preserving its world
            // position.
            go.transform.SetParent(Layer(), false);
            transform = go.transform;
            // Awake runs first because RegisterUIEvent overrides, such as NoticeWindow's, read the
            // buttonList that the base Awake fills.
            Awake();
            RegisterUIEvent();
        }

        /// <summary>
        /// 每个ScenesType在画布下有一层，Tips在None上面
        /// </summary>
        private Transform Layer()
        {
            // Finds only an active object named Canvas; if there is none, reading .transform
            // throws.
            Transform canvas = GameObject.Find("Canvas").transform;
            // Layers are matched by name, so every window with the same scenesType shares one
            // child of Canvas.
            foreach (Transform child in canvas)
            {
                if (child.name == scenesType.ToString())
                {
                    return child;
                }
            }
            // A new layer is appended last, then the loop below moves every child named after a
            // ScenesType to that value's index.
            Transform layer = new GameObject(scenesType.ToString()).transform;
            layer.SetParent(canvas, false);
            // For example, if Canvas holds only Tips and None is created, Tips is set to index 1,
            // which leaves None below it. Children with other names may shift but keep their order
            // among themselves.
            foreach (Transform other in canvas)
            {
                if (System.Enum.IsDefined(typeof(ScenesType), other.name))
                {
                    other.SetSiblingIndex((int)System.Enum.Parse(typeof(ScenesType), other.name));
                }
            }
            return layer;
        }

        /// <summary>
        /// BaseWindow is not a MonoBehaviour, so Unity never calls this; any per-frame call must
        /// come from whatever owns the window.
        /// </summary>
        public virtual void Update(float deltaTime)
        {
        }

        protected virtual void Awake()
        {
            // Passing true also collects buttons on inactive children.
            buttonList = transform.GetComponentsInChildren<Button>(true);
        }

        protected virtual void RegisterUIEvent()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        /// <summary>
        /// Runs after OnEnable on each showing; OnRemoveListener runs before OnDisable when the
        /// window closes.
        /// </summary>
        protected virtual void OnAddListener()
        {
        }

        protected virtual void OnRemoveListener()
        {
        }
    }
}
