using UnityEngine;

/// <summary>The table's pockets as the player picks them (the 8 ball's called pocket).</summary>
public partial class TableController
{
    public SelectBag[] selectBags;

    public void ResetSelectBallBag()
    {
    }

    public void InitSelectBag()
    {
    }

    public void RefreshBallBag()
    {
    }
}
