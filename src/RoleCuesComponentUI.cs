/*
 * Holds four inspector-set labels for force, aim, spin and time values, with no logic.
 */
using UnityEngine;

public class RoleCuesComponentUI : MonoBehaviour
{
    public UILabel ForcePoint;
    public UILabel AimPoint;
    public UILabel SpinPoint;
    public UILabel TimePoint;
}
