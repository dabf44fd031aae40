/*
 * Multiplies the layout of the objects assigned in the inspector once, in Start, by
 * UIManager.screenRationToNormal. Each list selects which components are changed: x and y scale, x
 * scale only, x, y or all position, or scroll-view panel width. After resizing, the ActivityGiftUI
 * scroll view, if that UI exists, is reset to its start position.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenRationToNormal : MonoBehaviour
{
	/// <summary>
	/// Each list is changed in place, so another run of InitNormalShowPos would apply the factor a
	/// second time.
	/// </summary>
	public List<GameObject> ListScale;
	public List<GameObject> ListScaleX;
	public List<Transform> ListPositionX;
	public List<Transform> ListPositionY;
	public List<Transform> ListPosition;
	public List<UIScrollView> ListScrollview;
	
	void Start()
	{
		InitNormalShowPos();
		if (UIManager.Instance.ContainsUI ("ActivityGiftUI")) {
			(UIManager.Instance.GetUI ("ActivityGiftUI") as ActivityGiftUI).ScrollView.ResetPosition();
		}
	}
	
	private void InitNormalShowPos()
	{
		if(ListScale.Count> 0)
		{
			for(int i = 0; i< ListScale.Count;i++)
			{
				// The x and y scale are multiplied, and the z scale is set to 1, not kept.
				ListScale[i].transform.localScale = new Vector3(ListScale[i].transform.localScale.x * UIManager.screenRationToNormal, ListScale[i].transform.localScale.y * UIManager.screenRationToNormal, 1);
			}
		}
		if(ListScaleX.Count > 0)
		{
			for(int i = 0; i< ListScaleX.Count;i++)
			{
				ListScaleX[i].transform.localScale = new Vector3(ListScaleX[i].transform.localScale.x * UIManager.screenRationToNormal, ListScaleX[i].transform.localScale.y ,ListScaleX[i].transform.localScale.z);
			}
		}
		if(ListPositionX.Count > 0)
		{
			for(int i = 0; i< ListPositionX.Count;i++)
			{
				ListPositionX[i].transform.localPosition = new Vector3(ListPositionX[i].transform.localPosition.x * UIManager.screenRationToNormal, ListPositionX[i].transform.localPosition.y , ListPositionX[i].transform.localPosition.z);
			}
		}
		if(ListPositionY.Count > 0)
		{
			for(int i = 0; i< ListPositionY.Count;i++)
			{
				ListPositionY[i].transform.localPosition = new Vector3(ListPositionY[i].transform.localPosition.x, ListPositionY[i].transform.localPosition.y * UIManager.screenRationToNormal , ListPositionY[i].transform.localPosition.z);
			}
		}
		if(ListScrollview.Count > 0)
		{
			for(int i = 0;i<ListScrollview.Count;i++)
			{
				// Places the panel rect at origin 0,0 with a scaled width and an unchanged height,
				// so any previous offset of the rect is replaced.
				ListScrollview[i].panel.SetRect(0,0,ListScrollview[i].panel.GetViewSize().x * UIManager.screenRationToNormal,ListScrollview[i].panel.GetViewSize().y);
			}
		}
		if(ListPosition.Count > 0)
		{
			for(int i = 0;i<ListPosition.Count;i++)
			{
				// All three position axes are scaled, z included.
				ListPosition[i].transform.localPosition = new Vector3(ListPosition[i].transform.localPosition.x * UIManager.screenRationToNormal,
				                                                      ListPosition[i].transform.localPosition.y * UIManager.screenRationToNormal,
				                                                      ListPosition[i].transform.localPosition.z * UIManager.screenRationToNormal);
			}
		}
	}
}
