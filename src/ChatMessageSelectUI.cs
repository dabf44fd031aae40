/*
 * Quick-chat picker. ChatMessageSelectUI builds one ChatMessageComponentUI per entry of
 * ChatMessages, each showing the language text for its id. Pressing an entry sends that id in a
 * chat request to the room session and hides the picker.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class ChatMessageComponentUI : BaseUI {
    private int id;
    public UILabel LanguageLabel;
    public void Show()
    {
    }

    public void OnPressHander() 
    {
        PlayerIORoomSessionManager.Instance.SendMsg(new Protocol.ReqChat(id));
        UIManager.Instance.Hide("ChatMessageSelectUI");
    }


    public void InitUI(int id)
    {
        this.id = id;
        LanguageLabel.text = JsonManager.Instance.languageConfigure[id];
    }
}

public class ChatMessageSelectUI : BaseUI
{
    private List<ChatMessageComponentUI> ChatMessageComponentsList;
    public Transform ChatMessageSelectionList;
    public int[] ChatMessages;
    public UISprite Bg;
    public UIScrollView ScrollView;

    public override void Show()
    {
        base.Show();
        ChatMessageComponentsList = new List<ChatMessageComponentUI>();
        for (int i = 0; i < ChatMessages.Length; i++)
        {
            // Components are created and fetched by index i, placed 60 units apart downward, and
            // the scroll view is reset after placement.
            UIManager.Instance.CreateComponentUI("ChatMessageComponentUI", ChatMessageSelectionList, i);
            ChatMessageComponentsList.Add(UIManager.Instance.GetComponentUI("ChatMessageComponentUI", i) as ChatMessageComponentUI);
            ChatMessageComponentsList[i].InitUI(ChatMessages[i]);
            ChatMessageComponentsList[i].transform.localPosition = new Vector3(0, -i * 60);
        }
        ScrollView.ResetPosition();
        NGUITools.SetActive(gameObject, true);
    }

    public override void Hide()
    {
        base.Hide();
        NGUITools.SetActive(gameObject, false);
       
    }
   
}
