/*
 * Pops up a row of ball sprites with their summed score, then hides itself. Start collects the
 * sprites under the first child and hides them along with the dialog. ShowScore fills one sprite
 * per id, adds it to the grid and totals the ids; the dialog closes after five seconds or on
 * click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// double first balls(show hide ball)
/// use balls reciptor to display
/// </summary>
public class ShowScoreDialog : MonoBehaviour
{
	public static ShowScoreDialog instance;
    private UIGrid grid;
    private List<UISprite> balls;
	[SerializeField]
	private UILabel label;

    void Awake()
    {
		ShowScoreDialog.instance = this;
    }
	// Use this for initialization
    void Start()
    {
        balls = new List<UISprite>();
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            balls.Add(transform.GetChild(0).GetChild(i).GetComponent<UISprite>());
            balls[i].gameObject.SetActive(false);
        }
        grid = transform.GetChild(0).GetComponent<UIGrid>();
        // With hideInactive set, hidden leftover sprites take no grid slot.
        grid.hideInactive = true;
        gameObject.SetActive(false);

    }

    public void ShowScore(int[] ballsID)
    {
        gameObject.SetActive(true);
        int score = 0;
        // Ids count directly as points, so {7,3,5} scores 15; the id array must not be longer than
        // the sprite list.
        for (int i = 0; i < ballsID.Length; i++)
        {
            balls[i].spriteName = _28BallUnit.name[ballsID[i]];
            balls[i].gameObject.SetActive(true);
            grid.AddChild(balls[i].transform);
            score += ballsID[i];
        }

		label.text = score.ToString();

        StartCoroutine(Close(5f));
    }

    public void CloseDialog()
    {
        foreach (UISprite item in balls)
        {
            item.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }



    IEnumerator Close(float delayTime)
    {
        yield return new WaitForSeconds(5f);
        CloseDialog();
    }
    public void OnDialogClick()
    {
        CloseDialog();
    }
}
