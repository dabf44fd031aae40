using UnityEngine;

/// <summary>
/// A gift marker on the progress bar of an added-up activity, with its threshold label.
/// </summary>
public class AccumulateGift : MonoBehaviour
{
    public UILabel Num;
}
