using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class PlayButtonGuideController : MonoBehaviour
{
	public RectTransformTouch playTouchGuideButton;
	public Transform playTouchGuideView;
	public UnityEvent onGuideCompleted;

	ItemSpawnController[] itemSpawnedControllers;
	UnityAction panelandgoAction = () => {};


	void Start ()
	{
		
	}
	
	void OnEnable()
	{
		panelandgoAction = () => {
			onGuideCompleted.Invoke();
			playTouchGuideButton.onTouchDown.RemoveListener(panelandgoAction);
		};
		playTouchGuideButton.onTouchDown.AddListener(panelandgoAction);
		playTouchGuideView.gameObject.SetActive(true);
	}

	void OnDisable()
	{
		playTouchGuideButton.onTouchDown.RemoveListener(panelandgoAction);
	}
}
