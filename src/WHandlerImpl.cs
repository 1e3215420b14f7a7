/*
 * Implements IADHandler by writing one log line for each ad callback: not found, found and closed.
 */
using UnityEngine;
using WPresage;

public class WHandlerImpl : IADHandler {
	public void OnAdNotFound(){
		Debug.Log("Ogury: onAdNotFound");
	}

	public void OnAdFound(){
		Debug.Log("Ogury: onAdFound");
	}

	public void OnAdClosed(){
		Debug.Log("Ogury: onAdClosed");
	}
}
