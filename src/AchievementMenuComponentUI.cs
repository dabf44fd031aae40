/*
 * Menu button for one achievement category. Init stores the category type, which also serves as
 * the language key for its label, and the button's position in the menu. A press rebuilds the open
 * PopUpAchievementUI's item list for that type and highlights this button there.
 */
using UnityEngine;

public class AchievementMenuComponentUI : BaseUI
{
    public UILabel label;
    public UISprite BackGroundSpr;
    public int Type;

    private int index;

    #region Unity Methods
    private void Start()
    {
    }
    #endregion

    public void Init(int type, int index)
    {
        Type = type;
        label.text = JsonManager.Instance.languageConfigure[type];

        this.index = index;
    }

    /// <summary>
    /// Gbc
    /// </summary>
    public void OnPressHandler()
    {
        // Nothing happens if the achievement popup is not open.
        if (UIManager.Instance.ContainsUI("PopUpAchievementUI"))
        {
            PopUpAchievementUI playerAchievementUI = UIManager.Instance.GetUI("PopUpAchievementUI") as PopUpAchievementUI;


            playerAchievementUI.CreateItemComponents(Type);
            playerAchievementUI.SetMenuBtnSprite(index);
        }
    }
}
