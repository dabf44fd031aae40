/*
 * Loading screen that waits on the scene manager's shared async operation. Start begins a
 * coroutine that yields on that operation and picks a random tip. Update maps progress to a
 * percentage, treating 0.9 and above as 100. Once it reaches 100 and more than a second has passed
 * since the first frame with an operation, it allows scene activation, clears the shared operation
 * and calls the callback set through SetCallBack.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoadingUI : BaseUI 
{
    public UILabel Tips;
    public int[] TipsLanguageIndexArr;
    Action end;
    int toProcess;
    float lastTime;

	void Start ()
    {
        lastTime = -1;
        StartCoroutine(LoadScene());
        
        // A tip is chosen only when at least one language index is configured; Random.Range with
        // ints excludes the upper bound, so every index is reachable.
        if(TipsLanguageIndexArr.Length>0)
            Tips.text = JsonManager.Instance.languageConfigure[TipsLanguageIndexArr[UnityEngine.Random.Range(0, TipsLanguageIndexArr.Length)]];
    }

    IEnumerator LoadScene()
    {
        yield return GameScenesManager.Instance.asyncOpera;//这一句非常关键 依赖协程的暂停 yield 语句异步加载
    }

    void Update()
    {
        if (GameScenesManager.Instance.asyncOpera == null) return;
        // lastTime is set once, on the first frame an operation exists, so the one-second minimum
        // counts from there.
        if (lastTime < 0) lastTime = Time.time;

        // Unity's async load holds at 0.9 while activation is not allowed, so that value is
        // treated as complete.
        if (GameScenesManager.Instance.asyncOpera.progress < 0.9f)
            toProcess = (int)(GameScenesManager.Instance.asyncOpera.progress * 100);
        else
            toProcess = 100;
        
        if(Time.time - lastTime > 1 && toProcess == 100)
        {
            GameScenesManager.Instance.asyncOpera.allowSceneActivation = true;

            // Clearing the shared operation makes later frames return early, so the callback fires
            // once per operation.
            GameScenesManager.Instance.asyncOpera = null;      
            if (end != null)
            {
                end();
              
            }
            
        }
    }

    public void SetCallBack(Action end)
    {
        this.end = end;
    }

	
}
