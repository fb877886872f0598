/*
 * Shows a number as digit sprites on up to four child objects, loading each digit sprite from
 * Resources by its character; C and M are optional.
 */
using UnityEngine;

public class digitPanel : MonoBehaviour {

	public GameObject U;
	public GameObject D;
	public GameObject C;
	public GameObject M;
	public Sprite n1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The number is zero-padded to four characters: 42 becomes "0042", so U gets sprite "2", D
	/// gets "4", and C and M, if set, get "0".
	/// </summary>
	public void setNumber(int number){
		string numstr = number.ToString ();
		numstr = numstr.PadLeft (4, '0');

		Debug.Log (numstr);
		U.GetComponent<SpriteRenderer>().sprite = (Sprite) Resources.Load(numstr[3].ToString(), typeof (Sprite));
				
		D.GetComponent<SpriteRenderer>().sprite = (Sprite)  Resources.Load(numstr[2].ToString(), typeof (Sprite));
		
		if (C) {
						C.GetComponent<SpriteRenderer> ().sprite = (Sprite)  Resources.Load (numstr [1].ToString (), typeof(Sprite));
				}

		if (M) {
			M.GetComponent<SpriteRenderer> ().sprite = (Sprite)  Resources.Load (numstr [0].ToString (), typeof(Sprite));
		}

	}

	public void setVisible(bool _value)
	{
		U.renderer.enabled = _value;
		D.renderer.enabled = _value;
		if (C) {
			C.renderer.enabled = _value;
		}
		if (M) {
			M.renderer.enabled = _value;
		}
	}
}
