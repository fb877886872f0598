/*
 * Click handler chosen by the object's name: "start" hides the menu sprites, enables
 * MainController and removes itself; "retry" hides them, disables its own collider until
 * doGameOver shows it again, and calls Retry.
 */
using UnityEngine;

public class menuButton : MonoBehaviour {

	public GameObject menu;
	private MainController mc;

	private Component[] menuSpriteRenderers;
	// Use this for initialization
	void Start () {

		mc = GameObject.Find ("MainControllerObject").GetComponent<MainController>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		if (name == "start") {
				menuSpriteRenderers = menu.GetComponentsInChildren<SpriteRenderer>();
				foreach(SpriteRenderer o in menuSpriteRenderers){
					o.enabled= false;
				}

				// Unity defers Start until a component is enabled.
				mc.enabled = true;
				Destroy(this.gameObject);

		}


		if (name == "retry") {
			menuSpriteRenderers = menu.GetComponentsInChildren<SpriteRenderer>();
			foreach(SpriteRenderer o in menuSpriteRenderers){
				o.enabled= false;
			}
			
			GetComponent<BoxCollider2D>().enabled = false;
			mc.Retry();

			
		}
	}
}
