/*
 * Posts a sample treasure record to the registration server as a JSON request body and logs the
 * reply. Start serializes a one-entry list holding knowledge currency, a timestamp and the first
 * chapter code with LitJson. It sends that as the body of a save request, waits for the reply, and
 * logs the error if one is set, otherwise the response text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class TestJsonSaving : MonoBehaviour
{	
	IEnumerator Start ()
	{
		List<QuestionData> questionData = new List<QuestionData> ();
		for (int j = 0; j < 3; j++) {
			QuestionData qData = new QuestionData ();
			// The int overload of Random.Range excludes its maximum, so IDs run from 1 to 9 and
			// result is 0 or 1.
			qData.questionID = Random.Range (1, 10).ToString ();
			qData.time = Random.Range (1, 20);
			qData.result = Random.Range (0, 2);
			questionData.Add (qData);
		}
		
		AttemptData atData = new AttemptData ();
		atData.questions = questionData;
		AttemptData[] atDataList = new AttemptData[5];
		for (int i = 0; i < 5; i++) {
			// All five slots reference the same AttemptData object.
			atDataList [i] = atData;
		}
		
		List<Dictionary<string,object>> dataList = new List<Dictionary<string, object>> ();
		
		Dictionary<string, object> treasureData = new Dictionary<string, object> ();
		treasureData.Add ("knowledgeCurrency", 100);
		treasureData.Add ("timeStamp", System.DateTime.Now.ToString ());
		treasureData.Add ("chapterID", GRead.chapterCode [0]);
		dataList.Add (treasureData);
		
		string jsonString = JsonMapper.ToJson (dataList);
		Debug.Log ("JSON: " + jsonString);
		string saveSnapshotLink = GRead.regURL + "?game=" + GRead.regGame + "&action=save_offline_treasure_attempt_data&userID=123456789012345678901";
		Debug.Log("-- saveTreasureSnapshotLink: " + saveSnapshotLink);
		
		Dictionary<string,string> headers =  new Dictionary<string, string>();
		headers.Add("Content-Type", "application/json"); 
		headers.Add("Content-Length", jsonString.Length.ToString()); 
		Debug.Log("Content-Length: "+jsonString.Length);
		byte[] pData =  Encoding.UTF8.GetBytes(jsonString.ToCharArray()); 
		// Passing post data makes WWW send a POST. Yielding on it suspends Start until the
		// response or an error arrives.
		WWW request = new WWW ( saveSnapshotLink, pData, headers );
		yield return request;
		string message = request.error ?? request.text;
		Debug.Log ("-- Response result: " + message);
		yield return null;
	}
}
