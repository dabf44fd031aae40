using UnityEngine;

/// <summary>
/// 积累奖励信息
/// </summary>
public class AccumulateItemUI : BaseUI 
{

    /// <summary>
    /// item图标
    /// </summary>
    public UISprite Icon;
    /// <summary>
    /// item数量显示
    /// </summary>
    public UILabel NumLabel;
    /// <summary>
    /// 类型（金币，球杆，现金，问号）
    /// </summary>
    public int Type;
    /// <summary>
    /// 球杆id
    /// </summary>
    public int cueid;

    #region Gbc
    /// <summary>
    /// 打开球杆介绍
    /// </summary>
    public void OnPressOpenCuesInfo()
    {
        // Only types 8 and 9 open the cue info panel with cueid; other types do nothing when
        // pressed.
        if (Type == 9||Type == 8)
        {
            UIManager.Instance.CreateUI("ActivitySignComponentInfoUI");
            (UIManager.Instance.GetUI("ActivitySignComponentInfoUI") as ActivitySignComponentInfoUI).InitData(cueid);
        }
        else {
        }
        
    }

    #endregion
}
