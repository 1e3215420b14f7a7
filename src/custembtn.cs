using UnityEngine;

public class custembtn : MonoBehaviour {
    public  string functionname_Gun2;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Delay()
	{
		Debug.Log ("pressbtn");
		
		// Finds the object by name on every call, so an object named "Gun_Select" must be active.
		// functionname_Gun2 names the method that SendMessage invokes on it.
		GameObject.Find("Gun_Select").SendMessage(functionname_Gun2);

	}
}
