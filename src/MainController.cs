/*
 * Runs the main defence round: Update spawns enemies at a random x between two spawn points and,
 * roughly every seven spawn intervals, one extra enemy at a third point, until gameOver is set.
 * Enemy and target scripts call back into it to add score, take or restore lives and raise
 * speedIncrementByDeath, the bonus both enemy scripts add to their speed. Lives reaching zero
 * triggers doGameOver, which logs matchEnd, saves the score and shows the leaderboard and retry
 * button; Retry reloads the values from settings and reactivates the targets.
 */
using UnityEngine;

public class MainController : MonoBehaviour {

	/// <summary>
	/// Source of starting values, read by Start and again by Retry.
	/// </summary>
	public settings settingsScript;

	public int score;
	private float interpolationPeriod = 1.0f;
	public GameObject txtScore;
	public GameObject txtLives;

	/// <summary>
	/// The five defended objects; their child targetCollider triggers cost lives, and ponertarget
	/// and increaseLive bring them back.
	/// </summary>
	public GameObject target1;
	public GameObject target2;
	public GameObject target3;
	public GameObject target4;
	public GameObject target5;

    public GameObject[] leaderboard;

	public int lives = 10;
	public float spawnTime = 1.0f;
	public float speedIncrement = 0.5f;

	public GameObject enemy;
    public GameObject enemy2;
    public GameObject esqueleto;
    /// <summary>
    /// Shared bonus speed added by the enemies each frame; each kill adds speedIncrement to it, and
    /// Retry resets it from settings.
    /// </summary>
    public float speedIncrementByDeath;

    public GameObject spawnPointA;
    public GameObject spawnPointB;
    public GameObject spawnPointC;
    public GameObject spawnPointD;

    public GameObject menu;
    /// <summary>
    /// Read by the enemy scripts each frame; once true they stop moving and fade or drop their
    /// colliders.
    /// </summary>
    public bool gameOver =false;

    /// <summary>
    /// Seconds since the last spawn and since the last extra spawn at spawnPointC.
    /// </summary>
    private float time;
    private float time2;
    public Texture2D cursorTexture;
    public AudioSource gameover;


    public GameObject DNA;
    private DNAManager m_dna;

	// Use this for initialization
	void Start () {

        
        // The DNA object must carry a DNAManager; matchStart is recorded once per round here and
        // in Retry.
        m_dna = DNA.GetComponent<DNAManager>();

        Debug.Log("START");
        m_dna.matchStart();


        Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.Auto);


        loadSettings();

		txtLives.GetComponent<digitPanel>().setNumber(lives);
		txtScore.GetComponent<digitPanel>().setNumber(score);

        // Leaderboard panels stay hidden until doGameOver fills and shows them.
        foreach (GameObject o in leaderboard)
        {
            digitPanel dp = o.GetComponent<digitPanel>();
            dp.setVisible(false);
        }
	}

    /// <summary>
    /// Called by the retry button. It resets lives, score and the speed bonus, but the spawn timers
    /// keep their values from the ended round.
    /// </summary>
    public void Retry()
    {
        
        Debug.Log("START");
        m_dna.matchStart();

        loadSettings2();
        gameOver = false;
    }

    private void loadSettings()
    {
        score = settingsScript.score;
        lives = settingsScript.lives;
        spawnTime = settingsScript.spawnTime;
        speedIncrementByDeath = settingsScript.speedIncrementByDeath;
        speedIncrement = settingsScript.speedIncrement;
    }

    /// <summary>
    /// Same copy as loadSettings, plus refreshing both panels and restoring the targets, which
    /// Start leaves as placed in the scene.
    /// </summary>
    private void loadSettings2()
    {
        score = settingsScript.score;
        lives = settingsScript.lives;
        spawnTime = settingsScript.spawnTime;
        speedIncrementByDeath = settingsScript.speedIncrementByDeath;
        speedIncrement = settingsScript.speedIncrement;

        txtLives.GetComponent<digitPanel>().setNumber(lives);
        txtScore.GetComponent<digitPanel>().setNumber(score);
        ponertarget();
    }


    /// <summary>
    /// The true argument makes GetComponentsInChildren include inactive children. Setting activada
    /// cancels any pending targetCollider.desactivar call, which returns early when the flag is
    /// true.
    /// </summary>
    private void ponertarget()
    {
        target1.gameObject.SetActive(true);
        target2.gameObject.SetActive(true);
        target3.gameObject.SetActive(true);
        target4.gameObject.SetActive(true);
        target5.gameObject.SetActive(true);

        Collider2D[] cols1 = target1.gameObject.GetComponentsInChildren<Collider2D>(true);
        foreach (Collider2D col in cols1)
        {
            col.enabled = true;
        }
        targetCollider[] scripts1 = target1.gameObject.GetComponentsInChildren<targetCollider>(true);
        foreach (targetCollider script in scripts1)
        {
            script.activada = true;
        }
       
        Collider2D[] cols2 = target2.gameObject.GetComponentsInChildren<Collider2D>(true);
        foreach (Collider2D col in cols2)
        {
            col.enabled = true;
        }
        targetCollider[] scripts2 = target2.gameObject.GetComponentsInChildren<targetCollider>(true);
        foreach (targetCollider script in scripts2)
        {
            script.activada = true;
        }

        Collider2D[] cols3 = target3.gameObject.GetComponentsInChildren<Collider2D>(true);
        foreach (Collider2D col in cols3)
        {
            col.enabled = true;
        }
        targetCollider[] scripts3 = target3.gameObject.GetComponentsInChildren<targetCollider>(true);
        foreach (targetCollider script in scripts3)
        {
            script.activada = true;
        }

        Collider2D[] cols4 = target4.gameObject.GetComponentsInChildren<Collider2D>(true);
        foreach (Collider2D col in cols4)
        {
            col.enabled = true;
        }
        targetCollider[] scripts4 = target4.gameObject.GetComponentsInChildren<targetCollider>(true);
        foreach (targetCollider script in scripts4)
        {
            script.activada = true;
        }
        
        Collider2D[] cols5 = target5.gameObject.GetComponentsInChildren<Collider2D>(true);
        foreach (Collider2D col in cols5)
        {
            col.enabled = true;
        }
        targetCollider[] scripts5 = target5.gameObject.GetComponentsInChildren<targetCollider>(true);
        foreach (targetCollider script in scripts5)
        {
            script.activada = true;
        }

    }

    private void destroyEnemies()
    {
        GameObject[] gameObjectsArray = GameObject.FindGameObjectsWithTag("enemy");
        for (int k = 0; k < gameObjectsArray.Length; k++)
        {
            Destroy(gameObjectsArray[k]);
        }
    }

	// Update is called once per frame
	void Update () {
        if (!gameOver)
        {
            // Both timers advance only while the round runs.
            time += Time.deltaTime;
            time2 += Time.deltaTime;
            if (time >= spawnTime)
            {

                // Reset to zero rather than reduced by spawnTime, so the overshoot of each
                // interval is dropped.
                time = 0;

                // Random x between spawnPointA and spawnPointB; height and depth come from
                // spawnPointA.
                float posicionx = Random.Range(spawnPointA.transform.position.x, spawnPointB.transform.position.x);
                if (Random.Range(1, 7) <= 7)
                {
                    Instantiate(enemy, new Vector3(posicionx, spawnPointA.transform.position.y, spawnPointA.transform.position.z), Quaternion.identity);

                }

                // Checked only on spawn frames: with spawnTime 1, time2 passes 7 around the
                // seventh spawn, which then also brings the extra enemy.
                if (time2 >= (spawnTime * 7))
                {
                    time2 = 0;
                    Instantiate(esqueleto, new Vector3(spawnPointC.transform.position.x, spawnPointC.transform.position.y, spawnPointC.transform.position.z), Quaternion.identity);


                }
            }

        }
		



	}

	public void increaseScore(int addScore = 10){
		score += addScore;
		txtScore.GetComponent<digitPanel>().setNumber(score);
	}



	public void decreaseLive( int minusLive = 1){
        
		lives -= minusLive;
		txtLives.GetComponent<digitPanel>().setNumber(lives);
		// The gameOver check keeps doGameOver to one call even if several hits land after lives
		// reach zero.
		if (lives <= 0 && !gameOver) {
			gameOver = true;

            doGameOver();
		}
	}

	/// <summary>
	/// Does nothing once lives reach the settings value. Otherwise it scans targets 1 to 5 in order
	/// and revives the first one with a disabled collider: it reactivates the object, marks and
	/// restores each of its targetCollider scripts, and re-enables that collider. Lives rise by
	/// addLive even when no target needed reviving. Example: with settings lives 5 and lives 3, if
	/// target1 is intact and target2 was hit, target2 comes back and lives becomes 4.
	/// </summary>
	public void increaseLive( int addLive = 1){

        if (lives >= settingsScript.lives)
        {
            return;
        }
        bool sw = false;
        while (!sw)
        {
            Collider2D[] cols1 = target1.gameObject.GetComponentsInChildren<Collider2D>(true);
            foreach (Collider2D col in cols1)
            {
                if (!col.enabled)
                {
                    sw = true;
                    target1.gameObject.SetActive(true);
                    targetCollider[] scripts1 = target1.gameObject.GetComponentsInChildren<targetCollider>(true);
                    foreach (targetCollider script in scripts1)
                    {
                        script.activada = true;
                        script.restore();
                    }
                    col.enabled = true;
                    break;
                }
            }
            if (sw) break;

            Collider2D[] cols2 = target2.gameObject.GetComponentsInChildren<Collider2D>(true);
            foreach (Collider2D col in cols2)
            {
                if (!col.enabled)
                {
                    sw = true;
                    target2.gameObject.SetActive(true);
                    targetCollider[] scripts2 = target2.gameObject.GetComponentsInChildren<targetCollider>(true);
                    foreach (targetCollider script in scripts2)
                    {
                        script.activada = true;
                        script.restore();
                    }

                    col.enabled = true;
                    break;
                }

            }
            if (sw) break;



            Collider2D[] cols3 = target3.gameObject.GetComponentsInChildren<Collider2D>(true);
            foreach (Collider2D col in cols3)
            {
                if (!col.enabled)
                {
                    sw = true;
                    target3.gameObject.SetActive(true);
                    targetCollider[] scripts3 = target3.gameObject.GetComponentsInChildren<targetCollider>(true);
                    foreach (targetCollider script in scripts3)
                    {
                        script.activada = true;
                        script.restore();
                    }
                    col.enabled = true;
                    break;
                }
            }
            if (sw) break;


            Collider2D[] cols4 = target4.gameObject.GetComponentsInChildren<Collider2D>(true);
            foreach (Collider2D col in cols4)
            {
                if (!col.enabled)
                {
                    sw = true;
                    target4.gameObject.SetActive(true);
                    targetCollider[] scripts4 = target4.gameObject.GetComponentsInChildren<targetCollider>(true);
                    foreach (targetCollider script in scripts4)
                    {
                        script.activada = true;
                        script.restore();
                    }
                    col.enabled = true;
                    break;
                }
            }
            if (sw) break;


            Collider2D[] cols5 = target5.gameObject.GetComponentsInChildren<Collider2D>(true);
            foreach (Collider2D col in cols5)
            {
                if (!col.enabled)
                {
                    sw = true;
                    target5.gameObject.SetActive(true);
                    targetCollider[] scripts5 = target5.gameObject.GetComponentsInChildren<targetCollider>(true);
                    foreach (targetCollider script in scripts5)
                    {
                        script.activada = true;
                        script.restore();
                    }
                    col.enabled = true;
                    break;
                }
            }
            // Ends the while after one pass; sw only skips the remaining targets.
            break;
        }

        
		Debug.Log("ADD LIFE "+addLive.ToString());
        lives += addLive;
		txtLives.GetComponent<digitPanel>().setNumber(lives);

	}


	//Printamos en nuestro GUIText.. pues nada.. el texto y donde por fuerza buscamos el componente
	public void printGuiText(GameObject textObject, string text)
	{
		textObject.GetComponent<GUIText>().text = text;
		
	}


    /// <summary>
    /// saveScore runs before the leaderboard is read, so the new score already appears in its slot.
    /// Showing retry's collider makes it clickable for menuButton.
    /// </summary>
    private void doGameOver()
    {
        m_dna.matchEnd();
        audio.Play();
        saveScore(score);

		foreach (GameObject o in GameObject.FindGameObjectsWithTag("enemy"))
		{
			Destroy(o.gameObject);
		}

        Debug.Log ("END GAME" );
        GameObject.Find("bg").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("retry").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("retry").GetComponent<BoxCollider2D>().enabled = true;

        GameObject.Find("papel").GetComponent<SpriteRenderer>().enabled = true;


        // Panels read keys "1", "2" and so on in array order, the same keys saveScore writes.
        int count = 1;
        foreach (GameObject o in leaderboard)
        {
            digitPanel dp = o.GetComponent<digitPanel>();
            dp.setVisible(true);
            dp.setNumber(PlayerPrefs.GetInt(count.ToString(), 0));
            count++;

        }

    }

    /// <summary>
    /// Inserts the score into the descending top list under keys "1" to "9". The first entry
    /// less than or equal to the score is replaced, and the rest shift down one place, so the
    /// ninth entry drops off. The mole game's GameManager saves its scores here too.
    /// </summary>
    public static void saveScore(int score)
    {
        bool insertado = false;
        bool guardado = false;
        // Holds the entry pushed out of the previous slot, to be written one slot lower.
        int valor = 0;
        //Ordenación en lista de mejores puntuaciones
        for (int i =1; i < 10; i++) {
                // The shift runs before the insert check, so the slot where score lands is not
                // shifted until the next pass.
                if (insertado) {
                    int valor1 = PlayerPrefs.GetInt(i.ToString(), 0);
                    PlayerPrefs.SetInt(i.ToString(), valor);
                    valor = valor1;
               }


                // Example: top list 50, 30, 20 and score 30. Slot 2 holds 30, which is not above
                // the score, so it gets the new 30 and valor keeps the old 30; slot 3 then
                // receives 30 and passes 20 on to slot 4. A score below all nine entries writes
                // nothing.
                if ((PlayerPrefs.GetInt(i.ToString(), 0) <= score) && (guardado == false)){
                     valor = PlayerPrefs.GetInt(i.ToString(), 0);
                     PlayerPrefs.SetInt(i.ToString(), score);
                
                    insertado = true;
                    guardado = true;
                }
            }
    }

}
