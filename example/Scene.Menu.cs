// The island map scene (s3_MenuScene), as the scripts load it by name (see Scenes.cs).
using UnityEngine;

public static partial class Scenes {

	static partial void BuildMenu() {
		A3_MenuController menu = Spawn<A3_MenuController>("A3_MenuController");
		PerformanceController perf = Spawn<PerformanceController>("performanceScreen");
		TreasureRevision revision = Spawn<TreasureRevision>("treasureRevisionPopup");
		Spawn<B_LampIcon>("lamp");
		Spawn<B_MenuShowLeaderboard>("leaderboard");
		Spawn<AchievementsManager>("AchievementsManager");

		// Islands up the map, each with its label, score and hearts; path n leads to island n (the last to the treasure).
		for (int i = 0; i < 18; i++) {
			Vector3 island = new Vector3(0, 4 * i, 0);
			menu.islands[i].transform.position = island;
			Under(menu.allIslands, menu.islands[i]);
			Under(menu.islands[i], menu.labelButtons[i], menu.buttonNumTexts[i], menu.levelNameTexts[i], menu.heartHolders[i], menu.flags[i]);
			Under(menu.heartHolders[i], menu.hearts1[i], menu.hearts2[i], menu.hearts3[i], menu.coinsTexts[i]);
			iTweenPath path = Make("path" + (i + 1)).AddComponent<iTweenPath>();
			path.pathName = path.name;
			path.nodes.Add(island - new Vector3(0, 4, 0));
			path.nodes.Add(island);
		}
		Under(menu.popup, menu.popupSkillTitleText, menu.popupContentText, menu.popupContentMissionText, menu.popupFishImage, menu.popupMissionImage,
			menu.popupPlayButton, menu.popupNotesButton, menu.popupReviewButton, menu.popupPerformance, menu.popupTreasurePlayed, menu.popupIslandPointer);
		Under(menu.popupPerformance, menu.popupHeartScore, menu.popupSkillScore, menu.popupTotalScore, menu.popupTimeSpentPerQ, menu.popupBestScore,
			menu.pHearts[0], menu.pHearts[1], menu.pHearts[2]);
		Under(menu.popupTreasurePlayed, menu.popupScholarship, menu.popupCoinsEarned);
		Under(menu.reviewScreen, menu.qNumText, menu.questionText, menu.solutionText, menu.yourAnsText, menu.correctAnsText, menu.activeDot,
			menu.prevButton, menu.nextButton);

		// The notes: four slides "ns1".."ns4" side by side in the centred scroll view, a ball under each.
		Under(menu.nGuiNotes, menu.nScrollView);
		Under(menu.nScrollView.gameObject, menu.nCenter);
		for (int i = 0; i < 4; i++) {
			menu.nImgs[i] = Make("ns" + (i + 1)).AddComponent<UI2DSprite>();
			Under(menu.nCenter.gameObject, menu.nImgs[i]);
			menu.nImgs[i].transform.localPosition = new Vector3(4 * i, 0, 0);
			menu.balls[i].AddComponent<UI2DSprite>();
			Under(menu.nGuiNotes, menu.balls[i]);
		}

		// A note's true/false question.
		Under(menu.testQnA, menu.testQuestion, menu.solutionBox);
		Under(menu.solutionBox, menu.testSolution);
		Spawn<B_TrueFalseTouched>("trueButton").touch = "T";
		Spawn<B_TrueFalseTouched>("falseButton").touch = "F";
		Under(menu.testQnA, Find("trueButton"), Find("falseButton"));

		// The performance screen holds its texts; its level tabs are "perfTab1".."perfTabN".
		foreach (System.Reflection.FieldInfo field in typeof(PerformanceController).GetFields())
			if (field.GetValue(perf) is Component part)
				Under(perf.gameObject, part);
		for (int i = 0; i < perf.perfLevel.Length; i++) {
			perf.perfLevel[i].name = "perfTab" + (i + 1);
			Under(perf.gameObject, perf.perfLevel[i]);
			Under(perf.perfLevel[i], perf.sTitleText[i], perf.sCircle[i], perf.sCircleText[i]);
		}

		// The revision popup's row, copied for each mistake note.
		ReviseButton row = Spawn<ReviseButton>("rowTemplate");
		Under(row.gameObject, row.statusIcon, row.conceptNumber);
		Under(revision.gameObject, row);
		revision.rowTemplate = row.gameObject;
		revision.rowHeight = 0.5f;

		// Shown only when the scripts open them.
		GameObject[] hidden = { menu.popup, menu.popupPerformance, menu.popupTreasurePlayed, menu.popupReviewButton, menu.reviewScreen,
			menu.performanceScreen, menu.treasureRevisionPopup, row.gameObject, menu.nGuiNotes, menu.audioButtons, menu.testQnA, menu.cloudSmoke,
			menu.waves, menu.treasureFlag, menu.backButton, menu.buttonBack, menu.darkBlackDrop };
		foreach (GameObject go in hidden)
			go.SetActive(false);
		for (int i = 0; i < 18; i++) {
			menu.heartHolders[i].SetActive(false);
			menu.flags[i].SetActive(false);
		}
	}

	static void Under(GameObject parent, params Object[] parts) {
		foreach (Object part in parts)
			(part is GameObject go ? go.transform : ((Component)part).transform).parent = parent.transform;
	}
}
