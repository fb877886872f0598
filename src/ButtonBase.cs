/*
 * Shows and hides menu buttons and handles their clicks. If a GameManager object exists, only
 * btnPlay is hidden. Otherwise btnStart, btnMusic and btnCredits start hidden, and clicking
 * btnPlay reveals them and hides itself. btnMusic switches the volume between 100 and 0 through
 * SoundManager.
 */
using UnityEngine;

public class ButtonBase : ObjectBase {

	private GameObject m_btnStart;
	private GameObject m_btnMusic;
	private GameObject m_btnCredits;
	private SoundManager m_soundManager;

	//Called when the script starts
	void Start () {
		m_soundManager = GameObject.Find ("SoundManager").gameObject.GetComponent<SoundManager> ();

		GameObject gameManager = GameObject.Find ("GameManager");
		if(gameManager != null)
		{
			if(name == "btnPlay"){
				renderer.enabled = false;
				collider2D.enabled = false;
			}
		}
		else
		{
			if(name == "btnStart" || name == "btnMusic" || name == "btnCredits"){
				renderer.enabled = false;
				collider2D.enabled = false;
				// An unset volume reads as 100, so the muted sprite shows only when 0 was saved.
				if(name == "btnMusic" && PlayerPrefs.GetInt("volume", 100) == 0){
					ChangeSprite("btnMusicNo");
				}
			}
		}

		// Hiding only turns off the renderer and collider, so the objects stay active and Find can
		// still reach them.
		m_btnStart = GameObject.Find("btnStart");
		m_btnMusic = GameObject.Find("btnMusic");
		m_btnCredits = GameObject.Find("btnCredits");
	}

	void OnMouseDown(){
		switch (name) {
		case "btnPlay":
			m_btnStart.renderer.enabled = true;
			m_btnMusic.renderer.enabled = true;
			m_btnCredits.renderer.enabled = true;
			m_btnStart.collider2D.enabled = true;
			m_btnMusic.collider2D.enabled = true;
			m_btnCredits.collider2D.enabled = true;

			renderer.enabled = false;
			collider2D.enabled = false;
			break;
		case "btnStart":
			Application.LoadLevel("game");
			break;
		case "btnMusic":
			// The choice follows the saved volume, not the current sprite: 0 becomes 100, and any
			// other value becomes 0.
			if(PlayerPrefs.GetInt("volume", 100) == 0){
				ChangeSprite("btnMusic");
				m_soundManager.setVolume(100);
			} else {
				ChangeSprite("btnMusicNo");
				m_soundManager.setVolume(0);
			}
			break;
		case "btnCredits":
			break;
		}
	}
}
