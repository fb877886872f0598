/*
 * Loads each object's sprite from the AssetManager by the object's own name on Awake; ChangeSprite
 * swaps it for the asset under another name.
 */
using UnityEngine;

public struct AssetObject
{
    public string link;
    public Sprite asset;
    public int layout;
};
public class ObjectBase : MonoBehaviour {

	private AssetManager manager;

	void Awake () {
		manager = GameObject.Find ("AssetManager").GetComponent<AssetManager>();
		Sprite asset = manager.getAsset(name);
		gameObject.GetComponent<SpriteRenderer>().sprite = asset;
	}

	public void ChangeSprite(string _name){
		Sprite asset = manager.getAsset(_name);
		gameObject.GetComponent<SpriteRenderer>().sprite = asset;
	}
}
