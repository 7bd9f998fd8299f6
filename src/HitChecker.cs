/*
 * Passes a GameObject's 2D trigger enter, stay and exit events to callbacks that other components
 * assign. Any callback left null is skipped.
 */
using System;
using UnityEngine;

public class HitChecker : MonoBehaviour {
	public Action<Collider2D> ActionTriggerEnter = null;
	public Action<Collider2D> ActionTriggerStay = null;
	public Action<Collider2D> ActionTriggerExit = null;
	private void OnTriggerEnter2D(Collider2D other) {
		if(ActionTriggerEnter != null) {
			ActionTriggerEnter(other);
		}
	}
	private void OnTriggerStay2D(Collider2D other) {
		if(ActionTriggerStay != null) {
			ActionTriggerStay(other);
		}
	}
	private void OnTriggerExit2D(Collider2D other) {
		if(ActionTriggerExit != null) {
			ActionTriggerExit(other);
		}
	}
}
