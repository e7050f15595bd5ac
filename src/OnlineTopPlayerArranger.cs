/*
 * Lays out leaderboard rows inside a ScrollRect's content and animates the local player's row
 * moving to its new place. setView clears old rows, clones one of two hidden templates per entry
 * at a fixed pitch, sizes the content and scrolls so the player's row is centred. AnimateArrange
 * must follow setView because it reads the items array and list that setView stored. It jumps the
 * player's row to its old slot, then tweens it and each row it passes back into place while the
 * rank label counts. updateScrollRectCenter keeps the view on the moving row.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;

public class OnlineTopPlayerArranger : MonoBehaviour
{
    /// <summary>
    /// Units above the first row and below the last; space is the vertical pitch between row
    /// centres.
    /// </summary>
    public float paddingTop;
    public float paddingBottom;
    public float space;

    public AnimationCurve playerMoveCurve;
    public AnimationCurve anotherPlayerMoveDownCurve;
    public AnimationCurve anotherPlayerMoveUpCurve;

    private RectTransform _rectTransform;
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

    /// <summary>
    /// Hidden templates: player is cloned for the row at playerIndex, anotherPlayer for every other
    /// row; items[i] holds the clone for entry i.
    /// </summary>
    public OnlineTopPlayerItemController player;
    public OnlineTopPlayerItemController anotherPlayer;
    OnlineTopPlayerItemController[] items = null;
    [NonSerialized]
    public FOnTopPlayer.PlayerList playersInformation;
    ScrollRect scroller;
    RectTransform scrollerRectTranform;

    private void Awake()
    {
        player.gameObject.SetActive(false);
        anotherPlayer.gameObject.SetActive(false);
        // Needs a ScrollRect on this object or an ancestor, or the next line throws.
        scroller = GetComponentInParent<ScrollRect>();
        scrollerRectTranform = scroller.GetComponent<RectTransform>();
    }

    public void setView(FOnTopPlayer.PlayerList _playerList)
    {
        playersInformation = _playerList;
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            if (transform.GetChild(i) != player.transform && transform.GetChild(i) != anotherPlayer.transform)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }

        FOnTopPlayer.PlayerInformation[] list = _playerList.playersInformation;

        float playerCenterY = 0;

        items = new OnlineTopPlayerItemController[list.Length];
        for (int i = 0; i < list.Length; i++)
        {
            OnlineTopPlayerItemController referenceItem;
            if (i == _playerList.playerIndex)
            {
                referenceItem = player;
            }
            else
            {
                referenceItem = anotherPlayer;
            }
            OnlineTopPlayerItemController currentItem = Instantiate<OnlineTopPlayerItemController>(referenceItem, referenceItem.transform.parent, false);
            // Row i is centred at -(paddingTop + space/2 + space*i); with paddingTop 20 and space
            // 60, row 0 sits at -50 and row 2 at -170.
            currentItem.rectTransform.anchoredPosition = new Vector2(currentItem.rectTransform.anchoredPosition.x, -(paddingTop + space / 2 + space * i));
            currentItem.setValue(list[i]);
            currentItem.gameObject.SetActive(true);
            items[i] = currentItem;

            if (i == _playerList.playerIndex)
            {
                playerCenterY = currentItem.rectTransform.anchoredPosition.y;
            }
        }

        // Content height fits every row plus both paddings, e.g. 15 rows at 60 with paddings of 20
        // give 940.
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, list.Length * space + paddingTop + paddingBottom);

        updateScrollRectCenter(playerCenterY);
    }

    /// <summary>
    /// Maps a row's y to verticalNormalizedPosition so the row sits mid-viewport where possible.
    /// With a viewport 400 high and content 1000 high, contentMaxMove is 600, and a row at -500
    /// gives (500-200)/600 = 0.5. Rows in the top half of the viewport pin the view to the top, and
    /// rows past the scrollable range pin it to the bottom. When the content fits, contentMaxMove
    /// is 0 and the first two cases cover every y, so the division never sees zero.
    /// </summary>
    void updateScrollRectCenter(float playerCenterY)
    {
        float abY = Mathf.Abs(playerCenterY);
        float contentMaxMove = Mathf.Max(scroller.content.rect.height - scrollerRectTranform.rect.height, 0);
        float contentMove = 0;
        if (abY <= scrollerRectTranform.rect.height / 2)
        {
            contentMove = 0;
        }
        else if (abY >= scrollerRectTranform.rect.height / 2 + contentMaxMove)
        {
            contentMove = 1;
        }
        else
        {
            contentMove = (abY - scrollerRectTranform.rect.height / 2) / contentMaxMove;
        }
        scroller.verticalNormalizedPosition = 1 - contentMove;
    }

    public void AnimateArrange(int fromIndex, int fromRank, int exceptedIndex, float moveSpeed, float delay)
    {
        // Calculate new index
        FOnTopPlayer.PlayerInformation playerInformation = playersInformation.playersInformation[fromIndex];
        // Finds where the row would sit if it still had fromRank: entries are sorted with this
        // one's rank replaced by fromRank, and OrderBy is stable, so ties keep array order. If
        // exceptedIndex holds an entry with that same rank, that slot is used instead.
        int toIndex = playersInformation.playersInformation.OrderBy(p => p == playerInformation ? fromRank : p.rank).ToList().IndexOf(playerInformation);
        if (exceptedIndex >= 0 && playersInformation.playersInformation[exceptedIndex].rank == fromRank)
        {
            toIndex = exceptedIndex;
        }

        // Calculate position for moveing
        OnlineTopPlayerItemController selectedPlItem = items[fromIndex];
        float currentY = selectedPlItem.rectTransform.anchoredPosition.y;
        float endY = items[toIndex].rectTransform.anchoredPosition.y;
        float time = Mathf.Abs(currentY - endY) / moveSpeed;
        // The row jumps at once to the toIndex slot and the view follows; after delay it tweens
        // back to currentY, its real slot, over time = distance / moveSpeed. For slots 3 apart at
        // space 60 and speed 155, that is 180/155, about 1.16 s.
        selectedPlItem.rectTransform.anchoredPosition = new Vector2(selectedPlItem.rectTransform.anchoredPosition.x, endY);
        updateScrollRectCenter(endY);

        selectedPlItem.StartCoroutine(UniGOFunc.delayCoroutine(() =>
        {
            TweenAction.addTweenAction(selectedPlItem.gameObject, (float t) =>
            {
                selectedPlItem.rectTransform.anchoredPosition = new Vector2(selectedPlItem.rectTransform.anchoredPosition.x, t);
                updateScrollRectCenter(t);
            }, new Vector2(endY, currentY), time, playerMoveCurve);
        }, delay));

        // Each row between the two slots is moved one pitch back to where it stood before the
        // move, then slides home. itemMoveSpeed is really the time per slot, and each slide lasts
        // 0.8 of it. With range 3 and time 1.5, a slot takes 0.5 s; rows at moveCount 0, 1 and 2
        // start at 1.1, 0.6 and 0.1 s and finish at 1.5, 1.0 and 0.5 s.
        if (fromIndex < toIndex)
        {
            int startPos = fromIndex + 1;
            int moveCount = 0;
            for (int i = startPos; i <= toIndex; i++)
            {
                OnlineTopPlayerItemController currentPlItem = items[i];
                float range = Mathf.Abs(fromIndex - toIndex);
                float itemMoveSpeed = time / range;
                currentPlItem.rectTransform.anchoredPosition = new Vector2(currentPlItem.rectTransform.anchoredPosition.x, currentPlItem.rectTransform.anchoredPosition.y + space);
                currentPlItem.StartCoroutine(UniGOFunc.delayCoroutine(() =>
                {
                    TweenAction.addTweenAction(currentPlItem.gameObject, (float t) =>
                    {
                        currentPlItem.rectTransform.anchoredPosition = new Vector2(currentPlItem.rectTransform.anchoredPosition.x, t);
                    }, new Vector2(currentPlItem.rectTransform.anchoredPosition.y, currentPlItem.rectTransform.anchoredPosition.y - space), itemMoveSpeed * 0.8f, anotherPlayerMoveUpCurve);
                }, Mathf.Max((range - moveCount) * itemMoveSpeed - itemMoveSpeed * 0.8f, 0) + delay));
                moveCount++;
            }
        }
        else if (fromIndex > toIndex)
        {
            // Mirror of the branch above: rows in between are shifted one pitch down and slide
            // back up.
            int startPos = fromIndex - 1;
            int moveCount = 0;
            for (int i = startPos; i >= toIndex; i--)
            {
                OnlineTopPlayerItemController currentPlItem = items[i];
                float range = Mathf.Abs(fromIndex - toIndex);
                float itemMoveSpeed = time / range;
                currentPlItem.rectTransform.anchoredPosition = new Vector2(currentPlItem.rectTransform.anchoredPosition.x, currentPlItem.rectTransform.anchoredPosition.y - space);
                currentPlItem.StartCoroutine(UniGOFunc.delayCoroutine(() =>
                {
                    TweenAction.addTweenAction(currentPlItem.gameObject, (float t) =>
                    {
                        currentPlItem.rectTransform.anchoredPosition = new Vector2(currentPlItem.rectTransform.anchoredPosition.x, t);
                    }, new Vector2(currentPlItem.rectTransform.anchoredPosition.y, currentPlItem.rectTransform.anchoredPosition.y + space), itemMoveSpeed * 0.8f, anotherPlayerMoveDownCurve);
                }, Mathf.Max((range - moveCount) * itemMoveSpeed - itemMoveSpeed * 0.8f, 0) + delay));
                moveCount++;
            }
        }
        else
        {
            // Do nothing
        }
        // The rank label counts from fromRank to the entry's rank over the same time and delay.
        items[fromIndex].animateRank(fromRank, time, delay);
    }
}
