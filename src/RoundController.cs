/*
 * Holds the current and maximum round and writes each value into its own label whenever it is set,
 * so callers only need to assign the two properties.
 */
using UnityEngine;

public class RoundController : MonoBehaviour
{

    [SerializeField]
    private UILabel desLabel;

    [SerializeField]
    private UILabel currentRoundLabel;

    [SerializeField]
    private UILabel maxRoundLabel;

    private int _currentRound;


    private int _maxRound;
    public int currendRound
    {
        get
        {
            return _currentRound;
        }

        set
        {
            _currentRound = value;
            currentRoundLabel.text = _currentRound.ToString();
        }
    }


    public int maxRound
    {
        get
        {
            return _maxRound;
        }

        set
        {
            _maxRound = value;
            maxRoundLabel.text = _maxRound.ToString();
        }
    }
}
