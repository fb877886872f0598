/*
 * An attacker that always moves toward the object named targetEsqueleto at its speed plus the
 * shared kill bonus. A click scores points, asks MainController to revive a target and add a life,
 * raises the bonus and destroys it after a second.
 */
using UnityEngine;

public class enemyGenericTargetFixed : MonoBehaviour {

	public GameObject target;
	public Sprite dieSprite;
	private MainController mc;
	public float speed = 1.0f;
	public int damage = 1;
	public int points = 5;

	private bool moving = true;

	// Use this for initialization
	void Start () {
		mc = GameObject.Find ("MainControllerObject").GetComponent<MainController>();
		target = GameObject.Find("targetEsqueleto");


	}

		
	// Update is called once per frame
	void Update () {
	
		if (!mc.gameOver && moving) {

				float movement = ((speed + mc.speedIncrementByDeath) * Time.deltaTime);
				transform.position = Vector3.MoveTowards(transform.position, target.transform.position, movement);

			}
		else 
		{
            // Unlike enemyGeneric, stopping only drops the collider; there is no fade.
            gameObject.GetComponent<Collider2D>().enabled = false;
		}



	}

    private void OnMouseDown()
    {
		// moving stays false after the first click, so further clicks before the delayed Destroy
		// score nothing.
		if (!moving) return;
		mc.increaseScore (points);
        mc.increaseLive(1);
		moving = false;
		gameObject.GetComponent<SpriteRenderer>().sprite = dieSprite;

        mc.speedIncrementByDeath += mc.speedIncrement;

		audio.Play ();
        Destroy(gameObject , 1.0f);
	}

    private void lookAt2D()
    {
        Vector3 vectorToTarget = target.transform.position - transform.position;
        vectorToTarget.Normalize();

        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, angle -90);
    }

}
