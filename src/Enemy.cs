/*
 * A pop-up enemy: Raise shows it, and Update climbs it to 6 units above its start height. Reaching
 * the top costs a life through GameManager.minusLife, while a click scores 10, shows the "dead"
 * sprite and spawns a particle burst. Either way, Update then fades it, resets its sprite and
 * height, and sets hide, which GameManager reads to pick the next enemy to raise.
 */
using UnityEngine;

public class Enemy : ObjectBase {

	private const float TIME = 5.0f;

	public bool raised;

    private float m_top;
    private float m_origin;
    private float m_movement;
    private float m_increment;
    private string spriteEnemigoMuerto;

    private GameManager m_gameManager;
    private SoundManager m_soundManager;
    /// <summary>
    /// True while idle; GameManager only raises enemies with this flag set, and Update sets it back
    /// only after the fade finishes.
    /// </summary>
    public bool hide = true;
    public AudioClip start;
    public AudioClip die;
    public GameObject particle;


	// Use this for initialization
	void Start () {

		spriteEnemigoMuerto = "dead";
		renderer.enabled = false;
		collider2D.enabled = false;
		// Captured once; Raise and the reset both return the sprite to this height.
		m_origin = transform.localPosition.y;
        // The top sits 6 units above the origin. Update moves the sprite upward and stops once y is
        // no longer below m_top.
        m_top = m_origin + 6.0f;

        m_gameManager = GameObject.Find("GameManager").gameObject.GetComponent<GameManager>();
        m_soundManager = GameObject.Find("SoundManager").gameObject.GetComponent<SoundManager>();
        // Volume is copied once here, so later SoundManager changes do not reach this source.
        audio.volume = m_soundManager.audio.volume;

        m_increment = 3.0f;

		Debug.Log ("Trigger: " + GetComponent<BoxCollider2D> ().isTrigger);

	}
	
	// Update is called once per frame
	void Update () {
		// Speed is m_increment units per second; at the default 3.0 the 6-unit climb takes about 2
		// seconds.
		m_movement = m_increment * Time.deltaTime;

		if (raised == true) {        // Move from bottom to top

			if (transform.localPosition.y < m_top ) {
                transform.localPosition = new Vector3(transform.localPosition.x,
                                                      transform.localPosition.y + m_movement,
                                                       transform.localPosition.z);
			} else {
                raised = false;
                // raised is cleared in the same step, so each climb can cost at most one life.
                m_gameManager.minusLife();
                renderer.enabled = false;
                collider2D.enabled = false;
			}
		} else {
            // Alpha drops 0.1 per frame, not per second, so a fade from 1 takes about ten frames.
            // This branch keeps repeating while idle, with the renderer off.
            if (renderer.material.color.a > 0.0f) {
			    renderer.material.color = new Color(renderer.material.color.r, 
                                                    renderer.material.color.g, 
                                                    renderer.material.color.b, 
                                                    renderer.material.color.a - 0.1f);
            }
            else {
                // ObjectBase loads sprites by name, so this restores the sprite matching the
                // object's own name.
                ChangeSprite(this.name);
                renderer.material.color = new Color(renderer.material.color.r, 
                                                    renderer.material.color.g, 
                                                    renderer.material.color.b, 
                                                    1.0f);
			    transform.localPosition = new Vector3(transform.localPosition.x,
                                                      m_origin,
                                                      transform.localPosition.z);
			    renderer.enabled = false;

                hide = true;
                audio.Stop();
            }
		}
	}

    /// <summary>
    /// increment is the climb speed in units per second.
    /// </summary>
    public void Raise(float increment)
    {
        m_increment = increment;
        audio.Stop();
        audio.PlayOneShot(start);
        raised = true;
        hide = false;
        renderer.enabled = true;
        renderer.material.color = new Color(renderer.material.color.r,
                                                renderer.material.color.g,
                                                renderer.material.color.b,
                                                1.0f);
        transform.localPosition = new Vector3(transform.localPosition.x,
                                                  m_origin,
                                                  transform.localPosition.z);
        collider2D.enabled = true;

    }
    

	void OnMouseDown(){

        audio.Stop();
        audio.PlayOneShot(die);

        // Animal die
        ChangeSprite(spriteEnemigoMuerto);
        collider2D.enabled = false;

        // Add points for score
        m_gameManager.score+=10;

        // Animal descends
	    raised = false;

        Vector3 explosionPos;
        explosionPos = Input.mousePosition;
        explosionPos.z = 50.0f;
        explosionPos = Camera.main.ScreenToWorldPoint(explosionPos);

        GameObject particleObject = (GameObject)Instantiate(particle);
        particleObject.transform.position = explosionPos;
        Destroy(particleObject.gameObject, 1.0f);
	}
}
