/*
 * Starts a slot spin when this object is pressed down, if PopUpSlotMachineUI is open.
 */
using UnityEngine;

public class SlotAxisOnPress : MonoBehaviour
{
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (UIManager.Instance.ContainsUI("PopUpSlotMachineUI"))
            {
                (UIManager.Instance.GetUI("PopUpSlotMachineUI") as PopUpSlotMachineUI).OnPressSpinHandler();
            }
        }
    }
}
