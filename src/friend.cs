using UnityEngine;

/// <summary>
/// Clicking this object costs penalizationLives lives.
/// </summary>
public class friend : MonoBehaviour {
	private MainController mc;
    public int penalizationLives=3;
	// Use this for initialization
	void Start () {
		mc = GameObject.Find ("MainControllerObject").GetComponent<MainController>();

	}
	
	// Update is called once per frame
	void Update () {

	}

	private void OnMouseDown()
	{
        mc.decreaseLive(penalizationLives);


	}
}
