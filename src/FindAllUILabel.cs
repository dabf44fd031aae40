/*
 * Keeps the first instance created as a static singleton, and on request calls UpdateText on every
 * UILabel found in the scene so that all visible text is refreshed at once.
 */
using UnityEngine;
using System;

public class FindAllUILabel:MonoBehaviour {
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    public static FindAllUILabel instance;
    public void FindUILabel()
    {
        UnityEngine.Object[] objs = UnityEngine.Object.FindObjectsOfType(typeof(UILabel));
        foreach (var item in objs)
        {
            UILabel lable = (UILabel)item;
            lable.UpdateText();
        }
    }
}
