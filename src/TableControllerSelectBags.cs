using UnityEngine;

/// <summary>The table's pockets as the player picks them (the 8 ball's called pocket).</summary>
public partial class TableController
{
    public SelectBag[] selectBags;

    partial void ShowBags()
    {
        if (selectBags == null || selectBags.Length == 0)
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
    }

    partial void HideBags()
    {
        if (selectBags == null) return;
        for (int i = 0; i < selectBags.Length; i++)
        {
            selectBags[i].ISelected = false;
            selectBags[i].gameObject.SetActive(false);
        }
    }

    partial void PickedBag(ref int picked)
    {
        if (selectBags == null) return;
        int was = picked;
        for (int i = 0; i < selectBags.Length; i++)
        {
            if (selectBags[i].ISelected && selectBags[i].Id != was) picked = selectBags[i].Id;
        }
        for (int i = 0; i < selectBags.Length; i++)
        {
            if (selectBags[i].Id == picked) continue;
            selectBags[i].ISelected = false;
            selectBags[i].Icon.spriteName = "white-circle";
        }
    }
}
