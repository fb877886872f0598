using UnityEngine;

/// <summary>
/// Holds no state; its empty Start and Update do nothing.
/// </summary>
public class target : MonoBehaviour {

    //Called when the script starts
	void Start () {
	}
	
	//Called continuously
	void Update () {
	}
}
