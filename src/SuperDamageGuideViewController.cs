/*
 * MonoBehaviour whose Start and Update are empty, so it has no behaviour of its own.
 */
using UnityEngine;
using DG.Tweening;

public class SuperDamageGuideViewController : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
