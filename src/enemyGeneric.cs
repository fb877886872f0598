/*
 * An attacker that moves toward a randomly chosen named target at its own speed plus
 * MainController's speedIncrementByDeath. A click scores points, raises that shared bonus and
 * destroys it after a second; once clicked or once the round ends, it drops its collider and
 * animator and fades out.
 */
using UnityEngine;

public class enemyGeneric : MonoBehaviour {

	public GameObject target;
	public Sprite dieSprite;
	private MainController mc;
	public int numero_targets;
	public float speed = 0.1f;
	public int damage = 1;
	public int points = 10;

	private bool moving = true;
	private float m_alpha;

    public string[] targets = { "target", "target2", "target3", "target4", "target5" };

    

	// Use this for initialization
	void Start () {
		mc = GameObject.Find ("MainControllerObject").GetComponent<MainController>();
        randomizarTarget();

    }

    private void randomizarTarget()
    {

        if (!mc.gameOver)
        {
            // GameObject.Find returns null for absent or inactive objects; that null throws in
            // Update, and the catch picks again.
            int t = Random.Range(0, numero_targets);
            try
            {
                this.target = GameObject.Find(targets[t]);
            }
            catch
            {
                randomizarTarget();
               
            }
        }
           
    }
		
	// Update is called once per frame
	void Update () {
	
		if (!mc.gameOver && moving) {

                try
                {
                    // A target switched off by targetCollider sends the enemy to another pick.
                    if (!this.target.activeSelf)
                    {
                        Debug.Log("estoy aqui2");
                        randomizarTarget();
                       
                    }
                    


                  
                    // Example: speed 0.1 plus a bonus of 0.5 after one kill moves it 0.6 units per
                    // second.
                    float movement = ((speed + mc.speedIncrementByDeath) * Time.deltaTime);
                    transform.position = Vector3.MoveTowards(transform.position, target.transform.position, movement);

                    lookAt2D();
                }
                catch
                {
                    Debug.Log("estoy aqui");
                    randomizarTarget();
                }

		}
		else 
		{
            gameObject.GetComponent<Collider2D>().enabled = false;
            gameObject.GetComponent<Animator>().enabled = false;
			// m_alpha grows each frame and is subtracted cumulatively, so the fade speeds up: from
			// alpha 1 it reaches zero after about 20 frames.
			m_alpha += 0.005f;
			renderer.material.color = new Color  (renderer.material.color.r, 
			                                                renderer.material.color.g, 
			                                                renderer.material.color.b, 
			                                                renderer.material.color.a - m_alpha);
		}
        



	}

    private void OnMouseDown()
    {

		mc.increaseScore (points);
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
        // Subtracting 90 degrees points the local up axis, not the right axis, at the target.
        transform.rotation = Quaternion.Euler(0, 0, angle -90);
    }

}
