/*
 * Builds four room cards under the scroll view, each with component index 0 to 3, and places them
 * 1485 units apart. Each frame it rescales every card by its current offset. While the view is
 * dragged, the buttons on all cards are disabled. When the drag ends, only the centred card's
 * buttons are enabled again, so only that card takes taps.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContestListUI : BaseUI
{
	private List<ContestButtonComponentUI> ContestButtons;

	public Transform ScrollViewTrans;

	public UICenterOnChild CenterOnChild;

	public UIScrollView ScrollView;

	private int tempX;

	private int i;

	/// <summary>
	/// True while buttons are in their resting state, so disabling runs once when a drag starts and
	/// enabling runs once when it stops.
	/// </summary>
	private bool SetEnable;

	public override void Show()
	{
		base.gameObject.SetActive(true);
		ContestButtons = new List<ContestButtonComponentUI>();
		UIManager.Instance.CreateComponentUI("ContestButtonComponentUI", ScrollViewTrans, 0);
		UIManager.Instance.CreateComponentUI("ContestButtonComponentUI", ScrollViewTrans, 1);
		UIManager.Instance.CreateComponentUI("ContestButtonComponentUI", ScrollViewTrans, 2);
		UIManager.Instance.CreateComponentUI("ContestButtonComponentUI", ScrollViewTrans, 3);
		ContestButtons.Add(UIManager.Instance.GetComponentUI("ContestButtonComponentUI", 0) as ContestButtonComponentUI);
		ContestButtons.Add(UIManager.Instance.GetComponentUI("ContestButtonComponentUI", 1) as ContestButtonComponentUI);
		ContestButtons.Add(UIManager.Instance.GetComponentUI("ContestButtonComponentUI", 2) as ContestButtonComponentUI);
		ContestButtons.Add(UIManager.Instance.GetComponentUI("ContestButtonComponentUI", 3) as ContestButtonComponentUI);
		float num = 1485f;
		for (i = 0; i < 4; i++)
		{
			ContestButtons[i].transform.localPosition = new Vector3(num * (float)i, 0f, 0f);
		}
		SetEnable = true;
	}

	private void Update()
	{
		for (i = 0; i < ContestButtons.Count; i++)
		{
			// Sum of the scroll view's offset and the card's own offset, which is the card's
			// horizontal distance that SetScale turns into a size.
			ContestButtons[i].SetScale(ScrollViewTrans.localPosition.x + ContestButtons[i].transform.localPosition.x);
		}
		if (ScrollView.isDragging && SetEnable)
		{
			for (i = 0; i < ContestButtons.Count; i++)
			{
				ContestButtons[i].EnterButton.enabled = false;
				ContestButtons[i].InfoButton.enabled = false;
			}
			SetEnable = false;
		}
		if (!ScrollView.isDragging && !SetEnable)
		{
			// Only the centred card is re-enabled; the others stay disabled until SetCenter or the
			// next drag.
			ContestButtonComponentUI component = CenterOnChild.centeredObject.GetComponent<ContestButtonComponentUI>();
			component.EnterButton.enabled = true;
			component.InfoButton.enabled = true;
			SetEnable = true;
		}
	}

	/// <summary>
	/// index must be 0 to 3. Every card is disabled first, then the chosen one is enabled, and
	/// SetEnable is set to true so Update does not toggle them again.
	/// </summary>
	public void SetCenter(int index)
	{
		for (i = 0; i < ContestButtons.Count; i++)
		{
			ContestButtons[i].EnterButton.enabled = false;
			ContestButtons[i].InfoButton.enabled = false;
		}
		ContestButtons[index].EnterButton.enabled = true;
		ContestButtons[index].InfoButton.enabled = true;
		SetEnable = true;
		CenterOnChild.CenterOn(ContestButtons[index].transform);
	}
}
