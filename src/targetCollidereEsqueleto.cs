using UnityEngine;

public class targetCollidereEsqueleto : MonoBehaviour {

	private GameObject mco;
    public GameObject asociado;
	// Use this for initialization
	void Start () {
		mco = GameObject.Find ("MainControllerObject");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Expects the other collider to have an enemyGenericTargetFixed, so this takes a life whenever
	/// a skeleton reaches its target.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		int damage = other.gameObject.GetComponent<enemyGenericTargetFixed> ().damage;
		mco.GetComponent<MainController>().decreaseLive(damage);
        Destroy(other.gameObject);
    }
}
