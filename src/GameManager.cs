using UnityEngine;
using System.Collections;

/// <summary>
/// Kept across scene loads. A second copy created by a reload destroys itself.
/// </summary>
public class GameManager : MonoBehaviour {

	// Style for gameover
	public GUIStyle style;

	// Array of enemies
	private GameObject[] m_enemies;
	
	// Control enemies
	private float m_timerAction;
	private float m_timerGame;
	private float m_nextActionTime = 0.0f;
	
	// Score
	public int score;
	private int m_lives;

	// Control inicio y fin de game over
	private bool inGame;

    private float m_increment;

	
	// Use this for initialization
    // Singleton
    private static bool created = false;
	void Start () {

        if (!created)
        {
            // this is the first instance - make it persist
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {
            // this must be a duplicate from a scene reload - DESTROY!
            Destroy(this.gameObject);
        }

		Restart();
	}

	// Lives at the start of a game
	private const int LIVES = 3;

	public void Restart(){
		m_enemies = GameObject.FindGameObjectsWithTag("enemy");
		score = 0;
		m_lives = LIVES;
		m_timerAction = 0.0f;
		m_timerGame = 0.0f;
		// One raise a second, at Enemy's own 3 units a second
		m_nextActionTime = 1.0f;
		m_increment = 3.0f;
		inGame = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (inGame == false) {
			return;
		}
		// m_timerAction is the game time of the last raise
		m_timerGame += Time.deltaTime;
		if (m_timerGame - m_timerAction >= m_nextActionTime) {
			m_timerAction = m_timerGame;
			raiseEnemy();
		}
		if (m_lives <= 0) {
			inGame = false;
			MainController.saveScore(score);
			Application.LoadLevel("menu");
		}
	}
	
	public void minusLife(){
		m_lives--;
	}

	// Raises one random hidden enemy; none when all are up.
	private void raiseEnemy(){
		ArrayList hidden = new ArrayList();
		foreach (GameObject o in m_enemies) {
			Enemy enemy = o.GetComponent<Enemy>();
			if (enemy.hide) {
				hidden.Add(enemy);
			}
		}
		if (hidden.Count > 0) {
			((Enemy)hidden[Random.Range(0, hidden.Count)]).Raise(m_increment);
		}
	}

	void OnGUI(){
		  if (inGame == true) {
			GUI.Box(new Rect(10, 10, 300, 50), "Score: " + score.ToString() + "  Lives: " + m_lives.ToString(), style);
		} else {
            // Shows saved scores under keys "1" through "9". A key that is missing reads as 0.
            for (int i = 1; i < 10; i++)
            {
                int valor = PlayerPrefs.GetInt(i.ToString(), 0);
                GUI.Box(new Rect(100, 50 * i, 300, 50), "Score " + i.ToString() + " -         "+valor.ToString() + " points", style);
            }
		}
	}
}
