// The chapter list (s2_1_Chapters) and story (s2_5_story) scenes, as the scripts load them by name (see Scenes.cs).
using UnityEngine;

public static partial class Scenes {

	static partial void BuildChapters() {
		A22_ChapterSelectScript chapters = Spawn<A22_ChapterSelectScript>("A22_ChapterSelectScript");
		// The scroll holds thirteen chapter boxes, each the place it centres on.
		chapters.chapterBoxes.RemoveRange(13, chapters.chapterBoxes.Count - 13);
		for (int i = 0; i < 13; i++) {
			chapters.chapterBoxes[i].transform.parent = chapters.childCenter.transform;
			chapters.chapterBoxes[i].transform.localPosition = new Vector3(i * 4, 0, 0);
			chapters.toPos[i] = chapters.chapterBoxes[i].transform;
		}
		// The popups start closed; the page buttons are the ones a notice blocks.
		chapters.ldrBg.SetActive(false);
		chapters.updatePopup.SetActive(false);
		string[] names = { "back", "button Leaderbaord", "button learning", "button knowledge", "button share", "button logout" };
		Buttons<B_ChapterPageButtons>(names);
		chapters.menuBtns = System.Array.ConvertAll(names, n => Find("B_ChapterPageButtons." + n));
		Spawn<AchievementsManager>("AchievementsManager");
	}

	static partial void BuildStory() {
		A_Story story = Spawn<A_Story>("A_Story");
		// The comic pages lie side by side, hidden until the story shows its season's.
		for (int i = 0; i < story.pages.Length; i++) {
			story.pages[i].SetActive(false);
			story.pages[i].transform.position = new Vector3(i * 20, 0, 0);
		}
		story.nextBtn = Spawn<B_StoryBtns>("Next").gameObject;
		story.backBtn = Spawn<B_StoryBtns>("Back").gameObject;
		Spawn<B_StoryBtns>("Skip");
	}
}
