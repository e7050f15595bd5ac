/*
 * Opens the top-player panel, draws the cached leaderboard at once if one exists, and animates to
 * the new list when it arrives. The request's callback starts updateContent, which waits for the
 * end of the frame and saves the new list. It then reads the player's old index and rank before
 * setView replaces them, redraws, and animates the row from the old rank at 155 units per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnlineTopPlayerController : MonoBehaviour
{
    public Transform panel;
    public OnlineTopPlayerArranger arranger;
    Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void Start()
    {
        panel.gameObject.SetActive(true);
        FOnTopPlayer.PlayerList playerList = FOnTopPlayer.requestTopPlayerInformation(_playerList =>
        {
            StartCoroutine(updateContent(_playerList));
        });
        if (playerList != null && playerList.playersInformation != null)
        {
            arranger.setView(playerList);
            animator.SetBool("show", true);
        }
    }

    IEnumerator updateContent(FOnTopPlayer.PlayerList result)
    {
        yield return new WaitForEndOfFrame();

        FOnTopPlayer.setPlayerList(result);
        int oldIndex = arranger.playersInformation == null ? -1 : arranger.playersInformation.playerIndex;
        int fromRank = arranger.playersInformation != null ? arranger.playersInformation.playersInformation[arranger.playersInformation.playerIndex].rank : -1;
        arranger.setView(result);
        animator.SetBool("show", true);
        // With no earlier view, both old values are -1, so the row is animated from its own index
        // used as a rank and no tie slot is given.
        arranger.AnimateArrange(result.playerIndex, fromRank >= 0 ? fromRank : result.playerIndex, oldIndex, 155, 0);
    }
}
