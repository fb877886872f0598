/*
 * Trigger on a defended target: an entering enemy costs its damage in lives and is destroyed, and
 * the associated object shows dieSprite. The collider turns off, and 0.4 seconds later the
 * associated object is hidden unless ponertarget or increaseLive has set activada back to true in
 * between.
 */
using UnityEngine;

public class targetCollider : MonoBehaviour {

	private GameObject mco;
    public GameObject asociado;
    public Sprite dieSprite;
    public Sprite restoreSprite;

    public bool activada;
	// Use this for initialization
	void Start () {
		mco = GameObject.Find ("MainControllerObject");
        activada = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		// The entering object must carry enemyGeneric.
		int damage = other.gameObject.GetComponent<enemyGeneric> ().damage;
        mco.GetComponent<MainController>().decreaseLive(damage);
        asociado.GetComponent<SpriteRenderer>().sprite = dieSprite;
        Destroy(other.gameObject);
        gameObject.collider2D.enabled = false;
        audio.Play();
        Invoke("desactivar", 0.4f);
        activada = false;
	}
	
    public void restore()
    {
        asociado.GetComponent<SpriteRenderer>().sprite = restoreSprite;
    }

    private void desactivar()
    {
        if (activada) return;
        asociado.gameObject.SetActive(false);
        asociado.GetComponent<SpriteRenderer>().sprite = restoreSprite;
    }
}
