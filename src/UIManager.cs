using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates, shows, hides and destroys the screens (BaseUI prefabs under "UI/") by name, each under
/// one of the screen's anchors, and the list items of the screens by name and index. It lives on
/// a root of the GameStart scene and stays across scene loads.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    /// <summary>
    /// The logic screen is defaultHeight units high; its width follows the screen's aspect.
    /// </summary>
    public const float defaultWidth = 1280f;
    public const float defaultHeight = 720f;
    public const float manualHeightDiv2 = defaultHeight / 2f;
    public const float defaultZ3D = 500f;

    /// <summary>
    /// How much wider than 16:9 the screen is; 1 on a 16:9 screen.
    /// </summary>
    public static float screenRationToNormal = 1f;

    public Transform LeftTop;
    public Transform LeftBottom;
    public Transform RightTop;
    public Transform RightBottom;
    public Transform Center;
    public Transform Center3D;

    [System.NonSerialized]
    public float logicWidth;
    [System.NonSerialized]
    public float logicHeight;

    /// <summary>
    /// Coin and cash spending waiting for the server's answer, indexed by the request's index.
    /// </summary>
    public List<UseCashData> GoldAndDiamondChange = new List<UseCashData>();

    private Dictionary<string, BaseUI> uis = new Dictionary<string, BaseUI>();
    private Dictionary<string, BaseUI> componentUIs = new Dictionary<string, BaseUI>();

    void Awake()
    {
        if (Instance != null)
        {
            // GameStart loaded again: the first manager stays and opens the scene's screens.
            Destroy(gameObject);
            Instance.ShowStart();
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        logicHeight = defaultHeight;
        logicWidth = defaultHeight * Screen.width / Screen.height;
        screenRationToNormal = logicWidth / defaultWidth;
    }

    void Start()
    {
        ShowStart();
    }

    /// <summary>
    /// The screens GameStart opens with, in place of the last scene's: the background, and the
    /// login screen, or for a player still logged in the lobby (as LoginUI opens it), or for one
    /// playing offline the offline menu (as LoginUI opens it).
    /// </summary>
    private void ShowStart()
    {
        DestroyAllUI();
        CreateUI("MainBG");
        if (DataManager.Instance.LoginState == LoginType.IN)
        {
            (GetUI("MainBG") as MainBG).ShowDefalutBG();
            CreateUI("MainLeftTopUI", LeftTop, true);
            CreateUI("MainLeftBottomUI", LeftBottom, true);
            CreateUI("MainRightTopUI", RightTop, true);
            CreateUI("MainRightBottomUI", RightBottom, true);
            CreateUI("MainCenter2DUI", LeftTop, true);
        }
        else if (DataManager.Instance.LoginState == LoginType.Offline)
        {
            (GetUI("MainBG") as MainBG).ShowDefalutBG();
            CreateUI("PopupOfflineUI");
            CreateUI("MainBackLoginUI", LeftTop, true);
            CreateUI("MainRightBottomUI", RightBottom, true);
            (GetUI("MainRightBottomUI") as MainRightBottomUI).Offline();
        }
        else
        {
            CreateUI("LoginUI");
        }
    }

    /// <summary>
    /// The anchor a screen goes under when none is given: the corner its name tells, else the
    /// centre (the 3D centre for 3D screens).
    /// </summary>
    private Transform AnchorOf(string name)
    {
        if (name.Contains("LeftTop")) return LeftTop;
        if (name.Contains("LeftBottom")) return LeftBottom;
        if (name.Contains("RightTop")) return RightTop;
        if (name.Contains("RightBottom")) return RightBottom;
        if (name.Contains("3D")) return Center3D;
        return Center;
    }

    /// <summary>
    /// Shows the screen, creating it first under the parent (or its anchor) when it does not
    /// exist. An existing screen moves under the given parent only when moveToParent is set.
    /// </summary>
    public void CreateUI(string name, Transform parent = null, bool moveToParent = false)
    {
        BaseUI ui;
        if (uis.TryGetValue(name, out ui) && ui != null)
        {
            if (moveToParent && parent != null)
            {
                ui.transform.SetParent(parent, false);
            }
        }
        else
        {
            ui = Instantiate(Resources.Load<GameObject>("UI/" + name), parent != null ? parent : AnchorOf(name)).GetComponent<BaseUI>();
            ui.name = name;
            uis[name] = ui;
        }
        ui.Show();
    }

    public bool ContainsUI(string name)
    {
        BaseUI ui;
        return uis.TryGetValue(name, out ui) && ui != null;
    }

    public BaseUI GetUI(string name)
    {
        BaseUI ui;
        return uis.TryGetValue(name, out ui) && ui != null ? ui : null;
    }

    public void Show(string name)
    {
        if (ContainsUI(name))
        {
            uis[name].Show();
        }
    }

    public void Hide(string name)
    {
        if (ContainsUI(name))
        {
            uis[name].Hide();
        }
    }

    public void DestroyUI(string name)
    {
        if (ContainsUI(name))
        {
            Destroy(uis[name].gameObject);
        }
        uis.Remove(name);
    }

    /// <summary>
    /// Destroys every screen, as a new scene opens with its own.
    /// </summary>
    public void DestroyAllUI()
    {
        foreach (BaseUI ui in uis.Values)
        {
            if (ui != null)
            {
                Destroy(ui.gameObject);
            }
        }
        uis.Clear();
    }

    /// <summary>
    /// Shows the component screen of that name and index, creating it when the parent does not
    /// hold it yet.
    /// </summary>
    public BaseUI CreateComponentUI(string name, Transform parent, int index)
    {
        BaseUI ui = GetComponentUI(name, index);
        if (ui == null || ui.transform.parent != parent)
        {
            ui = Instantiate(Resources.Load<GameObject>("UI/" + name), parent).GetComponent<BaseUI>();
            ui.name = name + index;
            componentUIs[name + index] = ui;
        }
        ui.Show();
        return ui;
    }

    public BaseUI GetComponentUI(string name, int index)
    {
        BaseUI ui;
        return componentUIs.TryGetValue(name + index, out ui) && ui != null ? ui : null;
    }

    public void DestroyComponentUI(string name, int index)
    {
        BaseUI ui = GetComponentUI(name, index);
        if (ui != null)
        {
            Destroy(ui.gameObject);
        }
        componentUIs.Remove(name + index);
    }

    public void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }

    /// <summary>
    /// A screen position in pixels as a position on the logic screen, from its bottom left.
    /// </summary>
    public Vector3 GetLogicPositionFromScreenPosition(Vector3 position)
    {
        return new Vector3(position.x * logicWidth / Screen.width, position.y * logicHeight / Screen.height, 0);
    }
}
