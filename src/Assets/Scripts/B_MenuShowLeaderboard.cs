/*
 * A menu leaderboard button. When an object named "leaderboard" is tapped, it opens the Google
 * Play Games leaderboard for the current chapter. GotoRankScreen waits on a WWW request, parses
 * its JSON "data" rows into the top-10 texts and the player's own rank rows, and caches the ranks
 * in PlayerPrefs. It then switches LevelState to RANKSCREEN and tells the menu controller. On a
 * request error it shows the error box instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class B_MenuShowLeaderboard : MonoBehaviour,ITouchable3D {

	public TextMesh[] top10NameText;
	public TextMesh[] top10CoinText;

	public TextMesh globalRankText;
	public TextMesh classRankText;

	public TextMesh extraRankText;
	public TextMesh extraNameText;
	public TextMesh extraCoinText;
	public GameObject extraRow;
	public GameObject yellowRow;

	public TextMesh rankRupeeText;
	public TextMesh rankCoinText;

	public GameObject errorBox;
	public TextMesh errorText;


	/// <summary>
	/// Fixed scales, not captured from the editor, so any other editor scale is replaced by 1 or
	/// 0.8 on the first touch.
	/// </summary>
	private readonly Vector3 scaleIdle = new Vector3(1, 1, 1);
	private readonly Vector3 scalePressed = new Vector3(0.8f, 0.8f, 1);

	public A3_MenuController menuController;



	public void OnTouchBegan()
	{
		transform.localScale = scalePressed;
	}
	
	
	public void OnTouchEnded()
	{
		transform.localScale = scaleIdle;
		buttonActivated();
	}
	
	
	public void OnTouchMoved()
	{
		transform.localScale = scalePressed;
	}
	
	
	public void OnTouchStayed()
	{
		transform.localScale = scalePressed;
	}
	
	
	public void OnTouchEndedAnywhere()
	{
		transform.localScale = scaleIdle;
	}
	
	
	public void OnTouchMovedAnywhere()
	{
		transform.localScale = scaleIdle;
	}
	
	
	public void OnTouchStayedAnywhere()
	{
	}


	void buttonActivated()
	{
		// Dispatches on the GameObject's name, not on a field.
		if(gameObject.name == "leaderboard" )
		{
			GState.sendAnalytic("Buttons", "s3_MenuScene", "Leaderboard");
			// chapterNum is 1-based, so chapter 1 uses learningLeaderBoard[0].
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI( GRead.learningLeaderBoard[GState.chapterNum -1]);
			print("show leaderboard ");
		}

		
	}


	IEnumerator GotoRankScreen(WWW rankRequest)
	{
		Debug.Log("Waiting for RANK request");
		// Yielding the WWW suspends the coroutine until the download finishes or fails.
		yield return rankRequest;
		Debug.Log("RANK request Complete");
		if(rankRequest.error == null)
		{
			
			GState.sendAnalytic("Buttons", "s3_MenuScene", "Leaderboard");
			Debug.Log("response: " + rankRequest.text);
			var jsonData = SimpleJSON.JSONNode.Parse(rankRequest.text);
			
			var rowArray = jsonData["data"] as SimpleJSON.JSONArray;
			
			int numRows = rowArray.Count;
			
			Top10Row myRow = new Top10Row();
			Debug.Log ("RANK -- numRows = " + numRows);
			int ctr = 0;
			for(int i = 0; i < numRows; i ++)
			{
				Top10Row singleRow = new Top10Row();
				singleRow.name			= jsonData["data"][i]["usr_name"];
				singleRow.coins			= int.Parse(jsonData["data"][i]["coins_earned"]);
				singleRow.classRank		= int.Parse(jsonData["data"][i]["myclassrank"]);
				singleRow.globalRank	= int.Parse(jsonData["data"][i]["myglobalrank"]);
				
				// Rows with both ranks 0 are top-10 entries, written in arrival order through ctr,
				// so there must be no more of them than there are top-10 text slots. Any other row
				// is the player's own rank.
				if(singleRow.classRank == 0 && singleRow.globalRank == 0)
				{
					top10NameText[ctr].text			= singleRow.name;
					top10CoinText[ctr].text			= jsonData["data"][i]["coins_earned"];
					ctr++;
				}
				else
				{
					GSave.globalRank = 	singleRow.globalRank;
					GSave.classRank =	singleRow.classRank;
					// Ranks are saved per chapter under keys such as "globalRank2" for chapter 2.
					PlayerPrefs.SetInt("globalRank" + GState.chapterNum, GSave.globalRank);
					PlayerPrefs.SetInt("classRank" + GState.chapterNum, GSave.classRank);
					PlayerPrefs.Save();

					globalRankText.text = jsonData["data"][i]["myglobalrank"];
					classRankText.text = jsonData["data"][i]["myclassrank"];
					// Outside the top 10, a separate row shows the player's name. Inside it, the
					// yellow highlight moves to the matching top-10 row: class rank 3 lines up
					// with top10NameText[2].
					if(singleRow.classRank > 10)
					{
						Debug.Log("RANK -- Wasnt in top 10 so extra row is ENABLED");
						extraRow.SetActive(true);
						yellowRow.SetActive(false);
						
						extraRankText.text = jsonData["data"][i]["myclassrank"];
						extraNameText.text = GSave.pName;
						extraCoinText.text = jsonData["data"][i]["coins_earned"];
					}
					else
					{
						Debug.Log("RANK -- Am in top 10 so extra row is DISABLED");
						extraRow.SetActive(false);
						yellowRow.SetActive(true);
						Vector3 pos = yellowRow.transform.position;
						pos.y = top10NameText[singleRow.classRank-1].gameObject.transform.position.y;
						yellowRow.transform.position = pos;
						
					}
				}
			}
			
			// Reads saved per-chapter totals; PlayerPrefs.GetInt gives 0 if a key was never set.
			rankRupeeText.text = PlayerPrefs.GetInt("treasureScholarship" + GState.chapterNum).ToString();
			rankCoinText.text = PlayerPrefs.GetInt("treasureCoins" + GState.chapterNum).ToString();
			// The state changes to RANKSCREEN before the controller is told, so the controller
			// already sees it.
			GState.LevelState = GState.eLevelState.RANKSCREEN;
			menuController.leaderboardActivated();
		}
		else
		{
			Debug.Log("RANK - error: " + rankRequest.error);
			errorBox.SetActive(true);
			errorText.text = "Please Connect to Internet";
		}
	}





}
