/*
 * On scene load, restarts any existing GameManager so score, lives and enemy list start fresh.
 */
using UnityEngine;

public class StartManager : MonoBehaviour {
	void Awake(){
        GameObject gm = GameObject.Find("GameManager");

        if (gm != null)
        {
            GameManager gmm = gm.gameObject.GetComponent<GameManager>();
            gmm.Restart();
        }



	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
