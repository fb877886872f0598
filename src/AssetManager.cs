using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// Kept across scene loads, so getAsset still works after the menu scene opens.
/// </summary>
public class AssetManager : MonoBehaviour {

	// Xml file that contains all the asset of the game
	public TextAsset GameAsset; 

	// List that stores all the asset of the game
	private ArrayList assets;

	//Called when the script starts
	private void Start ()
	{
		// This script shouldn't be destroyed
		DontDestroyOnLoad (this);

		// Create the list that stores all the asset of the game
		assets = new ArrayList ();

		// Create a new xml document that contains all the assets of the game
		XmlDocument xmlGameAssets = new XmlDocument ();
		// GameAsset must be assigned and hold well-formed XML, or loading stops before the menu
		// opens.
		xmlGameAssets.LoadXml (GameAsset.text);

		// List that stores all asset node in the xml file
		XmlNodeList xmlGameAssetsList = xmlGameAssets.GetElementsByTagName ("asset");

		//Check all the asset in the xml file
		foreach (XmlNode xmlAsset in xmlGameAssetsList) {
			if(xmlAsset.Name == "asset"){
				// A missing attribute or non-integer layout throws here and aborts the whole load.
				string link     = xmlAsset.Attributes["link"].Value;
				string nameFile = xmlAsset.Attributes["name"].Value; 
				int layout  	= int.Parse(xmlAsset.Attributes["layout"].Value);

				//Create the asset and add it in the asset list
				AssetObject newAsset = new AssetObject();
				newAsset.link = link;
				newAsset.layout = layout;
				// Example: layout 2 and name "x" load "layout2/x" from Resources; asset is null if
				// absent.
				newAsset.asset= Resources.Load<Sprite>("layout"+layout+"/"+nameFile);
				assets.Add(newAsset);
			}
		}

		// Load the Menu Scene
		Application.LoadLevel ("menu");
	}

	/// <summary>
	/// For duplicate links the first entry in file order wins; null if none match.
	/// </summary>
	public Sprite getAsset(string _link){
		foreach (AssetObject assetObj in assets) {
			if(assetObj.link == _link){
				return assetObj.asset;
			}		
		}
		return null;
	}

}
