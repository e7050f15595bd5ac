using System;
using UnityEngine;

// Calls action each frame with a value going from fromTo.x to fromTo.y in time seconds, along curve (straight
// when null), and last with fromTo.y. It lives on the target, so it ends with it.
public class TweenAction : MonoBehaviour
{
	Action<float> action;
	Vector2 fromTo;
	float time;
	AnimationCurve curve;
	float elapsed;

	public static void addTweenAction(GameObject target, Action<float> action, Vector2 fromTo, float time, AnimationCurve curve)
	{
		TweenAction tween = target.AddComponent<TweenAction>();
		tween.action = action;
		tween.fromTo = fromTo;
		tween.time = time;
		tween.curve = curve;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float progress = time > 0 ? Mathf.Min(elapsed / time, 1f) : 1f;
		action(fromTo.x + (fromTo.y - fromTo.x) * (curve == null ? progress : curve.Evaluate(progress)));
		if(progress >= 1f)
			Destroy(this);
	}
}
