/*
 * Manual test for syncing super-brain scores. Space posts an UpdateSuperBrain form with fixed
 * sample values, and X posts a getSuperBrain query. Both first write a fixed player email into
 * GSave.pEmail and use a fixed app code. Each request goes to WaitForRequest, which waits for the
 * reply, logs any error, parses the JSON with SimpleJSON and branches on the tag string the sender
 * passed. Success is judged from the first element of the response's data array.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class TestLcKc : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Space))
		{
			sendData();
		}

		if (Input.GetKeyDown(KeyCode.X))
		{
			rxData();	
		}
	}

	private void sendData(){
		GSave.pEmail = "testplayer@mail.example";
		string appcode = "10M";
		int sword_deduction = 10;
		int t_lc = 1;
		int t_kc = 1;
		int c_lc = 1;
		string superbrainiac = "Y";
		int trasure_played = 10;
		int cutoff_kc = 1000;
		WWWForm postForm = new WWWForm ();
		postForm.AddField ("action", "UpdateSuperBrain");
		postForm.AddField ("email_id", GSave.pEmail);
		postForm.AddField ("appcode", appcode);
		
		postForm.AddField ("c_lc", c_lc.ToString());
		postForm.AddField ("sword_deduct", sword_deduction.ToString());
		postForm.AddField ("t_lc", t_lc.ToString());
		postForm.AddField ("t_kc", t_kc.ToString());
		postForm.AddField ("super_brainiac", superbrainiac);
		postForm.AddField ("trasure_played", trasure_played.ToString());
		postForm.AddField ("cutoff_kc", cutoff_kc.ToString());
		
		WWW request = new WWW (GRead.regURL, postForm);	
		
		StartCoroutine (WaitForRequest (request, "LcKcDataRequest"));
	}
	
	/// <summary>
	/// reqTAG should be one of the two tags passed by sendData or rxData. Any other tag still
	/// parses the reply but takes no branch.
	/// </summary>
	IEnumerator WaitForRequest (WWW request,string reqTAG){
		Debug.Log ("Waiting For " + reqTAG + " Request to complete");
		yield return request;
		Debug.Log (reqTAG + " Request completed");
		if (request.error == null) {
			Debug.Log ("[" + reqTAG + "] Response: " + request.text);
			var node = JSONNode.Parse (request.text);
			if (reqTAG == "LcKcDataRequest"){
				// An empty name or the text Not Success counts as failure and logs nothing.
				if ( string.IsNullOrEmpty (node["data"][0]["name"]) || node["data"][0]["name"] == "Not Success") {

				}else{
					Debug.Log("<< success >>");
				}
			}else if (reqTAG == "LcKcgetAllTheData"){
				if ( string.IsNullOrEmpty (node["data"][0]["emailid"])) {
					
				}else{
					Debug.Log("<< success >>");
					
					var orderNode = node["data"][0];
					// Only the email goes to shared state. The other fields are parsed into
					// locals, and int.Parse throws on a non-numeric value.
					GSave.pEmail = orderNode["emailid"];					
					string app_code =  orderNode["app_code"];
					int c_lc = int.Parse ( orderNode["c_lc"]);
					int convertedSwords = int.Parse ( orderNode["sword_deduction"]);
					int t_lc = int.Parse (orderNode["t_lc"]);
					int t_kc =  int.Parse (orderNode["t_kc"]);
					string isSuperBrainiac =  orderNode["superbrainiac"];
					int treasuresPlayed = int.Parse ( orderNode["trasure_played"]);
					int cutoff_kc = int.Parse ( orderNode["cutoff_kc"]);
				}
			}
		} else {
			Debug.Log ("[" + reqTAG + "] Error: " + request.error);
		}
	}

	private void rxData(){
		GSave.pEmail = "testplayer@mail.example";
		string appcode = "10M";
		WWWForm postForm = new WWWForm ();
		postForm.AddField ("action", "getSuperBrain");
		postForm.AddField ("email_id", GSave.pEmail);
		postForm.AddField ("appcode", appcode);
		WWW request = new WWW (GRead.regURL, postForm);	
		
		StartCoroutine (WaitForRequest (request, "LcKcgetAllTheData"));
	}
}
