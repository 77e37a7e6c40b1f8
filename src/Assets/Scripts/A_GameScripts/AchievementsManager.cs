/*
 * Records achievement unlocks and drives a popup that shows this session's unlocked achievement
 * names. UnlockAchievement is static: it stores each new ID in GSave.achievementsUnlocked and
 * reports it to Unity's Social API. The popup side works on instance state. StartSession clears
 * numUnlocks and unlocksThisSession, and ShowPopup reads both. ShowPopup fills the labels and
 * starts PlayAnims. PlayAnims reveals the labels one by one and calls UpdateAchText to load the
 * next batch of names into the same labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementsManager : MonoBehaviour 
{

	/// <summary>
	/// Set in Start, so it is null until this component has started.
	/// </summary>
	public static AchievementsManager instance;

	// List of Unlocked achieemnets is captured in GSave
	// codes and names are here. Used when update UI 
	public static Dictionary <string, string> achNameList = new Dictionary<string, string> {
		{"ACHIEVEMENT_ID_01","Night fury"},{"ACHIEVEMENT_ID_02","Water jumper"},
		{"ACHIEVEMENT_ID_03", "Birdy beast"},{"ACHIEVEMENT_ID_04", "Storm cutter"},
		{"ACHIEVEMENT_ID_05", "Armor wing "},{"ACHIEVEMENT_ID_06", "Skill crusher"},
		{"ACHIEVEMENT_ID_07", "Sea shocker"},{"ACHIEVEMENT_ID_08", "Thunder storm"},
		{"ACHIEVEMENT_ID_09", "Fightmare"},  {"ACHIEVEMENT_ID_10", "Fireworm"},
		{"ACHIEVEMENT_ID_11", "Terror beast"},{"ACHIEVEMENT_ID_12", "Flash rang "},
		{"ACHIEVEMENT_ID_13", "Null worm "},  {"ACHIEVEMENT_ID_14", "Toothless"},
		{"ACHIEVEMENT_ID_15", "Chain wing "}, {"ACHIEVEMENT_ID_16", "Nadder"},
		{"ACHIEVEMENT_ID_17", "Zipple back"}, {"ACHIEVEMENT_ID_18", "Fun learner"},
		{"ACHIEVEMENT_ID_19", "Death song "}, {"ACHIEVEMENT_ID_20", "Windshear"},
		{"ACHIEVEMENT_ID_21", "Bully dragon"},{"ACHIEVEMENT_ID_22", "Bewilder arm"},
		{"ACHIEVEMENT_ID_23", "Score ranger"},{"ACHIEVEMENT_ID_24", "Score beast"},
		};

	void Start () 
	{
		instance = this;
	}

	/// <summary>
	/// Count of names to show, which ShowPopup and PlayAnims compare against label indexes;
	/// StartSession resets it to zero.
	/// </summary>
	public int numUnlocks = 0;
	public static void UnlockAchievement(string achID)
	{
		// The ContainsKey check means a repeated ID is neither stored again nor reported again.
		if (!GSave.achievementsUnlocked.ContainsKey(achID))
		{
			GSave.achievementsUnlocked.Add(achID, true);

			// Progress 100 marks the achievement as fully complete; the callback runs when the
			// platform answers.
			Social.ReportProgress(achID, 100, (bool success) => 
			{
				if(success) Debug.Log("-- ACH UNLOCKED " + achNameList[achID]);
				else Debug.Log("-- ACH FAILED TO UNLOCK " + achNameList[achID]);
			});
		}
	}
	public List<string> unlocksThisSession;

	public void StartSession()
	{
		numUnlocks = 0;
		unlocksThisSession = new List<string>();
	}

	public UILabel[] achTextList = new UILabel[4];
	public GameObject achBG, claimBtn;
	public void ShowPopup()
	{
		Debug.Log("-- Showing ach popup ");

		// With zero unlocks nothing happens, so the popup stays as it was.
		if (numUnlocks > 0)
		{
			for (int i = 0; i < 4; i++)
			{
				// Only the first three labels can get a name here; the fourth is always blanked.
				// With numUnlocks 2, labels 0 and 1 get names and 2 and 3 are emptied.
				if (i < numUnlocks && i < 3)
					achTextList [i].text = unlocksThisSession [i];
				else
					achTextList [i].text = string.Empty;
			}

			// Show ACh Popup
			iTween.ScaleFrom(this.gameObject, iTween.Hash("x", 4f, "y", 4f, "time", 0.2f));
			TweenAlpha.Begin(this.gameObject, 0.25f, 1f);

			StartCoroutine(PlayAnims());
		}
	}

	IEnumerator PlayAnims()
	{
		yield return new WaitForSeconds(0.2f);
		iTween.ShakeScale(achBG, iTween.Hash("x", 0.05f, "y", 0.05f, "time", 0.2f));

		// More than three unlocks gives numUnlocks/3+1 passes, so 7 unlocks gives 3 passes; three
		// or fewer gives one pass.
		int numFullLoops = (numUnlocks>3)?(numUnlocks/3)+1:1;
		int achIndex = 1;
		// The first pass starts at label 1, and later passes start at 0 after the labels are
		// reloaded.
		int startIndex = 1;
		for (int loop = 0; loop < numFullLoops; loop++)
		{
			for (int i = startIndex; i < 4; i++)
			{
				yield return new WaitForSeconds(0.25f);

				// A blank label marks the end of the names, so the pass stops early.
				if (achTextList [i].text == string.Empty)
					break;
				
				// show
				achTextList [i].gameObject.SetActive (true);
				iTween.ScaleFrom (achTextList [i].gameObject, iTween.Hash ("x", 4f, "y", 4f, "time", 0.2f));
				yield return new WaitForSeconds (0.25f);

				iTween.ShakeScale (achBG, iTween.Hash ("x", 0.05f, "y", 0.05f, "time", 0.2f));

				// Animation complete, Go next ach
				achIndex++;
			}

			// Update Name List
			if (achIndex != numUnlocks)
			{
				yield return new WaitForSeconds (0.25f);

				UpdateAchText(achIndex);
				startIndex = 0;
			}
		}

	}

	/// <summary>
	/// Hides all four labels, then writes consecutive names from unlocksThisSession starting at
	/// fromNameIndex. Labels past the end of the list are set blank, which stops the next PlayAnims
	/// pass.
	/// </summary>
	public void UpdateAchText(int fromNameIndex)
	{
		Debug.Log("-- UpdateAchText fromNameIndex" + fromNameIndex);
		int numText = (numUnlocks > 4)? 4 : numUnlocks;

		for (int i = 0; i < 4; i++)
		{
			achTextList [i].gameObject.SetActive (false);

			if (fromNameIndex < unlocksThisSession.Count)
			{
				achTextList [i].text = unlocksThisSession [fromNameIndex];
				fromNameIndex++;
			}
			else
				achTextList [i].text = string.Empty;
		}
	}

	public void ClosePopup()
	{
	}

	public void ClaimReward()
	{

	}

}
