/*
 * Plays a chapter's opening comic. Start loads the page sprites, and the next and back buttons
 * step a page index, moving the camera between pages or fading stacked ones. Leaving the story
 * unloads the sprites before switching to the menu scene.
 */
using UnityEngine;

public class A_Story : MonoBehaviour {
	
	public GameObject[] pages;
	int storyLength;
	
	public GameObject nextBtn, backBtn;
	
	int chapterNum, i;
	public GameObject textObjects;
	public TextMesh gameNameText;
	
	/// <summary>
	/// Page counts indexed by game level minus one, covering levels 1 to 13.
	/// </summary>
	int[] imageCount = {8, 2, 2, 2, 2, 2 ,3, 1, 2, 2, 2, 2, 1 };
	
	void Start()
	{
		GState.sendAnalytic("SceneNavigation","SceneName","s2_5_story");
		gameNameText.text = GState.formatTextToBoxSize(GRead.gameName[GState.chapterNum - 1], gameNameText, 4.3f);
		gameNameText.text += "...\nBegins now!";

		backBtn.SetActive(false);

		storyLength = imageCount[GState.getGameLevel(GState.chapterNum) - 1];
		chapterNum = GState.getGameLevel(GState.chapterNum);

		i=0;
		while(i < storyLength)
		{
			pages[i].SetActive(true);
			pages[i].GetComponent<SpriteRenderer>().sprite = 
				Resources.Load<Sprite>("Start of season " + chapterNum + "/" + chapterNum + "-Comic-Page-" + (i+1));
			
			i++;
		}
		// -1 marks the title text panel shown before the first page.
		i = -1;

		// Records that this chapter's story has been shown.
		PlayerPrefs.SetInt("showStory"+GState.chapterNum,1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// With two pages, the first press hides the text (i = 0), the second moves the camera to page
	/// 1 and the third exceeds the count and loads the menu.
	/// </summary>
	public void nextPressed () {
		i++;
		// off text panel, go to pg 0
		if(i==0 && i < imageCount[chapterNum - 1]) {
			textObjects.SetActive(false);
		}
		//pg0 -> pg1
		else if(i==1 && i < imageCount[chapterNum - 1]) {
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", 
			                                                  new Vector3(pages[i].transform.position.x, pages[i].transform.position.y,-10), 
			                                                  "time", 1.5f, "easeType", iTween.EaseType.easeInOutCubic));
			backBtn.SetActive(true);
		}
		//pg1->pg4
		else if(i>=2 && i<=4  && i < imageCount[chapterNum - 1]) {
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", 
			                                                  new Vector3(pages[i].transform.position.x, pages[i].transform.position.y,-10), 
			                                                  "time", 1.5f, "easeType", iTween.EaseType.easeInOutCubic));
		}
		//pg4->pg6
		else if(i>=5 && i<=6 && i < imageCount[chapterNum - 1]) {
			// Pages 5 and 6 are reached by fading out the previous page rather than moving the
			// camera.
			iTween.FadeTo(pages[i-1].gameObject, iTween.Hash("alpha", 0, 
			                                                 "time", 1, "easeType", iTween.EaseType.easeInOutCubic));
		}
		//pg5->last pg
		else if(i==7 && i < imageCount[chapterNum - 1]) {
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", 
			                                                  new Vector3(pages[i].transform.position.x, pages[i].transform.position.y,-10), 
			                                                  "time", 1.5f, "easeType", iTween.EaseType.easeInOutCubic));
		}
		//load next scene
		else {
			changeState();
		}
	}
	
	public void changeState() {
		
		nextBtn.SetActive(false);
		backBtn.SetActive(false);
		
		// Stops all tweens before each loaded page sprite is unloaded and its reference cleared.
		iTween.Stop();
		
		i=0;
		while(i < storyLength){
			Resources.UnloadAsset(pages[i].GetComponent<SpriteRenderer>().sprite);
			pages[i].GetComponent<SpriteRenderer>().sprite = null;
			i++;
		}
		
		Resources.UnloadUnusedAssets();
		
		L_LoadingScreen.resetAndLoad();

		Application.LoadLevel("s3_MenuScene");
	}
	
	public void backPressed () {
		// At i = 4 or 5 it fades page i back in, reversing the fade nextPressed applied at i + 1.
		// At 0 it hides the back button, which keeps i from going below 0.
		i--;
		if(i==0 && i < imageCount[chapterNum - 1]) {
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", 
			                                                  new Vector3(pages[i].transform.position.x, pages[i].transform.position.y,-10), 
			                                                  "time", 1.5f, "easeType", iTween.EaseType.easeInOutCubic));
			backBtn.SetActive(false);
		}
		// Pg4->Pg1
		else if(i>=1 && i<=3 && i < imageCount[chapterNum - 1]) {
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", 
			                                                  new Vector3(pages[i].transform.position.x, pages[i].transform.position.y,-10), 
			                                                  "time", 1.5f, "easeType", iTween.EaseType.easeInOutCubic));
		}
		//pg6->pg5
		else if(i>=4 && i<=5 && i < imageCount[chapterNum - 1]) {
			print("2");
			iTween.FadeTo(pages[i].gameObject, iTween.Hash("alpha", 1, 
			                                               "time", 1, "easeType", iTween.EaseType.easeInOutCubic));
		}
		//pg7->pg6
		else if(i==6 && i < imageCount[chapterNum - 1]) {
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", 
			                                                  new Vector3(pages[i].transform.position.x, pages[i].transform.position.y,-10), 
			                                                  "time", 1.5f, "easeType", iTween.EaseType.easeInOutCubic));
		}
		else {
			print(">>");
		}
	}
	
	public void skipPressed () {
		changeState();
	}
}
