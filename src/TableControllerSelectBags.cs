using UnityEngine;

/// <summary>The table's pockets as the player picks them (the 8 ball's called pocket).</summary>
public partial class TableController
{
    public SelectBag[] selectBags;

    /// <summary>Shows the six pockets to pick from; the shot waits for the pick.</summary>
    public void InitSelectBag()
    {
        if (selectBags == null)
        {
            selectBags = new SelectBag[PoolPhysics.Pockets.Length];
            for (int i = 0; i < selectBags.Length; i++)
            {
                GameObject go = new GameObject("SelectBag" + i);
                go.transform.SetParent(transform, false);
                go.transform.localPosition = PoolPhysics.Pockets[i];
                selectBags[i] = go.AddComponent<SelectBag>();
                selectBags[i].Id = i;
                selectBags[i].Icon = go.AddComponent<UISprite>();
            }
        }
        for (int i = 0; i < selectBags.Length; i++)
        {
            selectBags[i].gameObject.SetActive(true);
            selectBags[i].ISelected = false;
            selectBags[i].Icon.spriteName = "white-circle";
        }
        SelectedHole = -1;
        WaitingForHole = true;
    }

    /// <summary>Hides the pockets at the start of a turn.</summary>
    public void ResetSelectBallBag()
    {
        WaitingForHole = false;
        SelectedHole = -1;
        if (selectBags == null) return;
        for (int i = 0; i < selectBags.Length; i++)
        {
            selectBags[i].ISelected = false;
            selectBags[i].gameObject.SetActive(false);
        }
    }

    /// <summary>A pocket was picked: the others go back to plain, and the shot may go.</summary>
    public void RefreshBallBag()
    {
        if (selectBags == null) return;
        int picked = SelectedHole;
        for (int i = 0; i < selectBags.Length; i++)
        {
            if (selectBags[i].ISelected && selectBags[i].Id != SelectedHole) picked = selectBags[i].Id;
        }
        SelectedHole = picked;
        for (int i = 0; i < selectBags.Length; i++)
        {
            if (selectBags[i].Id == picked) continue;
            selectBags[i].ISelected = false;
            selectBags[i].Icon.spriteName = "white-circle";
        }
        WaitingForHole = false;
    }
}
