/*
 * While enabled, waits for a touch-down on the play button and then raises onGuideCompleted.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class PlayButtonGuideController : MonoBehaviour
{
	public RectTransformTouch playTouchGuideButton;
	public Transform playTouchGuideView;
	public UnityEvent onGuideCompleted;

	ItemSpawnController[] itemSpawnedControllers;
	UnityAction touchDownAction = () => {};


	void Start ()
	{
		
	}
	
	void OnEnable()
	{
		// The listener removes itself after firing, so extra touches don't complete the guide
		// twice. OnDisable also removes it if no touch came.
		touchDownAction = () => {
			onGuideCompleted.Invoke();
			playTouchGuideButton.onTouchDown.RemoveListener(touchDownAction);
		};
		playTouchGuideButton.onTouchDown.AddListener(touchDownAction);
		playTouchGuideView.gameObject.SetActive(true);
	}

	void OnDisable()
	{
		playTouchGuideButton.onTouchDown.RemoveListener(touchDownAction);
	}
}
