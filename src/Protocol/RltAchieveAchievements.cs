/*
 * When handler runs, it creates ReachedHintUI and initializes it with the stored achievement id,
 * which callers set through Id beforehand.
 */
using UnityEngine;

namespace Protocol{
public class RltAchieveAchievements : RltProtocolBase {

    public RltAchieveAchievements()
    {

    }

    private string id;

    public string Id
    {
        get { return id; }
        set { id = value; }
    }
    public override void handler()
    {
		UIManager.Instance.CreateUI ("ReachedHintUI");
		(UIManager.Instance.GetUI("ReachedHintUI")as ReachedHintUI).initMessage (id); 

    }
}
}
