using UnityEngine;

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

	public void Restart(){
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void minusLife(){
		m_lives--;
	}

	private void raiseEnemy(){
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
