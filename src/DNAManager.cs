using UnityEngine;
using DeltaDNA;

/// <summary>
/// Sends the match start and end events to the analytics service; the SDK is set up once in Start,
/// before any event can be recorded.
/// </summary>
public class DNAManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		SDK.Instance.ClientVersion = "1.0.0";
		SDK.Instance.Init("YOUR_ENVIRONMENT_KEY", 
		                  "http://collect-host.example/collect/api", 
		                  "http://engage-host.example", 
		                  SDK.AUTO_GENERATED_USER_ID);
	}
	
	public void matchStart(){
		var e = new EventBuilder();
		SDK.Instance.RecordEvent("matchStart",e);
	}
	
	public void matchEnd(){
		var e = new EventBuilder();
		SDK.Instance.RecordEvent("matchEnd",e);
	}
}
