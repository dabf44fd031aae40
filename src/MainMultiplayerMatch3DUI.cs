/*
 * Builds a horizontal carousel of contest buttons, one for each configured room, and scales each
 * button by how far it sits from the center. While the list is dragged, every button is disabled;
 * when dragging stops, only the centered one is enabled. SetEnable records which of the two states
 * is in force, so each switch happens only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMultiplayerMatch3DUI : BaseUI
{
    List<ContestButtonComponentUI> contestButtonCoponentUI;
    public Transform scrollView;

    public UICenterOnChild CenterOnChild;
    public UIScrollView ScrollView;

    public List<SingleRoomUIInfoConfigure> singleRoomUIInfos;

    public override void Show()
    {
        contestButtonCoponentUI = new List<ContestButtonComponentUI>();

        for (int i = 0; i < singleRoomUIInfos.Count; i++)
        {
            // Components are created and fetched by index i, the same index OnDestroy uses to
            // remove them.
            UIManager.Instance.CreateComponentUI("ContestButtonComponentUI", scrollView, i);
            contestButtonCoponentUI.Add(UIManager.Instance.GetComponentUI("ContestButtonComponentUI", i) as ContestButtonComponentUI);
            contestButtonCoponentUI[i].InitRoomInfo(i);
        }

        // Buttons are spaced 1485 units apart, so the third one sits at x = 2970.
        float width = 1485;

        for (int i = 0; i < singleRoomUIInfos.Count; i++)
        {
            contestButtonCoponentUI[i].transform.localPosition = new Vector3(width*i, 0);
        }

        SetEnable = true;
    }

    void Update()
    {
        for (var i = 0; i < contestButtonCoponentUI.Count; i++)
        {
            // Each button's offset from the center is its own x plus the scroll view's x.
            contestButtonCoponentUI[i].SetScale(scrollView.localPosition.x + contestButtonCoponentUI[i].transform.localPosition.x);
        }

        // Disabling happens once, at the start of a drag, so buttons cannot be pressed while the
        // list is moving.
        if (ScrollView.isDragging && SetEnable)
        {
            for (var i = 0; i < contestButtonCoponentUI.Count; i++)
            {
                contestButtonCoponentUI[i].EnterButton.enabled = false;
                contestButtonCoponentUI[i].InfoButton.enabled = false;
            }
            SetEnable = false;
        }

        if (!ScrollView.isDragging && !SetEnable)
        {
            // After a drag only the button the scroll view centered on is enabled again.
            var centerObjet = CenterOnChild.centeredObject.GetComponent<ContestButtonComponentUI>();

            centerObjet.EnterButton.enabled = true;
            centerObjet.InfoButton.enabled= true;
            
            SetEnable = true;
        }
    }

    private bool SetEnable;

    void OnDestroy()
    {
        for (int i = 0; i < contestButtonCoponentUI.Count; i++)
        {
            UIManager.Instance.DestroyComponentUI("ContestButtonComponentUI", i);
        }
    }

}
