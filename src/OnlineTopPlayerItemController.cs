/*
 * Shows one leaderboard row: rank with a leading #, name and coin count. setValue stores the entry
 * for animateRank. animateRank shows the starting rank at once and, after delay, tweens the number
 * to the stored rank, rounding each step; from 5 to a stored rank of 3 the label reads #5, #4, #3.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineTopPlayerItemController : MonoBehaviour
{
    public Text number;
    public Text playerName;
    public Text score;
    private RectTransform _rectTransform;
    public FOnTopPlayer.PlayerInformation info;

    public RectTransform rectTransform
    {
        get
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }

    void Start()
    {
    }

    public void setValue(FOnTopPlayer.PlayerInformation information)
    {
        info = information;
        number.text = "#" + information.rank;
        playerName.text = information.name;
        score.text = information.coin.ToString();
    }

    public void animateRank(int value, float time, float delay)
    {
        number.text = "#" + value;
        StartCoroutine(UniGOFunc.delayCoroutine(() =>
        {
            TweenAction.addTweenAction(gameObject, (float t) =>
            {
                number.text = "#" + Mathf.RoundToInt(t);
            }, new Vector2(value, info.rank), time, null);
        }, delay));
    }
}
