using System.Collections.Generic;
using System.IO;
using GameServer;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MiscTests {

	public MiscTests() {
		// The world and its statics are shared by every test, so each test starts fresh scenes and
		// an empty unlock record.
		Scenes.Start();
		GState.chapterNum = 1;
		GSave.achievementsUnlocked = new Dictionary<string, bool>();
	}

	/// <summary>
	/// Each sprite is named after its index, so a test can read which frame is shown.
	/// </summary>
	static Sprite[] Frames(int count) {
		Sprite[] frames = new Sprite[count];
		for (int i = 0; i < count; i++)
			frames[i] = Sprite.Create(new Texture2D(1, 1) { name = "frame" + i }, new Rect(0, 0, 1, 1), Vector2.zero);
		return frames;
	}

	// The test scenes' main camera.
	static GameObject MainCamera() {
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	static string Shown(Component c) {
		return c.GetComponent<SpriteRenderer>().sprite.name;
	}

	// An unlock is recorded once and reported to Play Games once, even when unlocked twice;
	// signed out, it is recorded and the report fails.
	[Theory]
	[InlineData(true, "-- ACH UNLOCKED Toothless")]
	[InlineData(false, "-- ACH FAILED TO UNLOCK Toothless")]
	public void UnlockingRecordsAndReportsOnce(bool signedIn, string reported) {
		if (!signedIn)
			PlayGamesPlatform.Instance.SignOut();
		AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_14");
		// The second unlock of the same id must neither add a key nor report again.
		AchievementsManager.UnlockAchievement("ACHIEVEMENT_ID_14");
		// The report to Play Games goes out on the next frame.
		Host.Step();
		Assert.Equal(new[] { "ACHIEVEMENT_ID_14" }, GSave.achievementsUnlocked.Keys);
		Assert.Equal(signedIn, PlayGamesPlatform.Instance.achievements.ContainsKey("ACHIEVEMENT_ID_14"));
		Assert.Equal(new[] { reported }, Host.Log.FindAll(l => l.StartsWith("-- ACH")));
	}

	// The popup with its four name labels, as the editor wires them.
	static AchievementsManager Popup(params string[] unlocks) {
		AchievementsManager popup = Scenes.Spawn<AchievementsManager>("AchievementsManager");
		for (int i = 0; i < 4; i++)
			popup.achTextList[i] = new GameObject("ach" + i).AddComponent<UILabel>();
		Host.Step();
		popup.StartSession();
		// numUnlocks is set to match the list; the popup reads both.
		popup.unlocksThisSession.AddRange(unlocks);
		popup.numUnlocks = unlocks.Length;
		popup.ShowPopup();
		return popup;
	}

	static string Names(AchievementsManager popup) {
		return string.Join("|", System.Array.ConvertAll(popup.achTextList, l => l.text + (l.gameObject.activeSelf ? "+" : "")));
	}

	// The popup shows the session's first three unlocks, then the rest in turn.
	[Fact]
	public void PopupShowsTheSessionsUnlocks() {
		AchievementsManager popup = Popup("Night fury", "Water jumper", "Birdy beast", "Nadder", "Fireworm");
		// Only three names show at first. The fourth label is active but empty.
		Assert.Equal("Night fury+|Water jumper+|Birdy beast+|+", Names(popup));
		// After 4 s the remaining two names replace the first three, and the unused labels are
		// emptied and hidden.
		Host.Run(4f);
		Assert.Equal("Nadder+|Fireworm+||", Names(popup));
	}

	// A fourth label left filled by an earlier popup is cleared, so the three unlocks stay shown.
	[Fact]
	public void PopupClearsALeftFourthLabel() {
		AchievementsManager popup = Popup("Night fury", "Water jumper", "Birdy beast");
		popup.achTextList[3].text = "Nadder";
		popup.ShowPopup();
		Host.Run(2f);
		Assert.Equal("Night fury+|Water jumper+|Birdy beast+|+", Names(popup));
	}

	// With no unlocks this session the popup shows nothing.
	[Fact]
	public void PopupWithoutUnlocksShowsNothing() {
		AchievementsManager popup = Popup();
		Host.Run(1f);
		// No unlocks means no fade is added, and the labels stay empty.
		Assert.Equal("+|+|+|+", Names(popup));
		Assert.Null(popup.GetComponent<TweenAlpha>());
	}

	// Tracking adds the chapter's time to its saved total, shows it as hh:mm:ss, and keeps the total
	// on pause and quit; with tracking off nothing is counted.
	[Fact]
	public void TimeInAppCountsAndKeepsTotals() {
		// The saved total sits 10 s short of an hour, so 12 s of tracking rolls the display over:
		// 3590 + 12 = 3602 s, shown as "01:00:02".
		PlayerPrefs.SetFloat("TotalTime2", 3590);
		GState.chapterNum = 2;
		GState.bTimeTrackingEnabled = true;
		Scenes.Spawn<G_AppTimeCount>("G_AppTimeCount");
		Host.Run(12f, 0.5f);
		Assert.Equal("01:00:02", GState.ttlStringTimeInApp[1]);
		// Pausing writes the running total to PlayerPrefs; 3602 here is the 12 s counted at 0.5 s
		// steps.
		Host.Pause(true);
		Assert.Equal(3602f, PlayerPrefs.GetFloat("TotalTime2"));
		// Tracking is off for these 5 s, so they must not count. Only the 3 s after it does: 3602
		// + 3 = 3605.
		GState.bTimeTrackingEnabled = false;
		Host.Run(5f, 0.5f);
		GState.bTimeTrackingEnabled = true;
		Host.Run(3f, 0.5f);
		// Quitting saves the total. Tracking is turned off after the quit so nothing more is
		// counted before the asserts.
		Application.Quit();
		GState.bTimeTrackingEnabled = false;
		Assert.Equal(3605f, PlayerPrefs.GetFloat("TotalTime2"));
		// happyTime is indexed by chapter minus one, so chapter 2 is slot 1.
		Assert.Equal(3605, GState.happyTime[1]);
		// Only the current chapter's key is written. Chapter 1's key was never set, and GetFloat
		// returns 0 for a missing key.
		Assert.Equal(0f, PlayerPrefs.GetFloat("TotalTime1"));
	}

	// A chapter's skill data, notes, previous scores and powerups come back as saved.
	[Fact]
	public void SkillDataRoundTrips() {
		GState.chapterNum = 2;
		GState.levelNum = 3;
		GState.currentIslandNum = 3;
		GSave.init();
		GSave.skillState[2] = 3;
		GSave.levelTotalScore[2] = 80;
		GSave.levelTPQ[2] = 7;
		GSave.notes[2, 1] = 1;
		GSave.oldScores[2, 4] = 50;
		GSave.powerupsActive[5] = 1;
		// This shifts the saved history down one slot: the old 50 moves from slot 4 to slot 3, and
		// the current 80 and 7 take slot 4.
		GSave.updatePreviousScores();
		GSave.saveSkillData(3, true);
		// Saving notes for this level also sets notes[2, 2] to 1, as asserted below.
		GSave.saveNoteData(3, 2, 1);
		GSave.savePreviousScores();
		GSave.savePowerupValues();
		// Init clears the in-memory arrays, so the values asserted below can only come from
		// PlayerPrefs.
		GSave.init();
		GSave.loadSkillData(3);
		GSave.loadPreviousScores();
		GSave.loadPowerupValues();
		Assert.Equal(new[] { 3, 80, 7, 1, 1, 50, 80, 7, 1 }, new[] { GSave.skillState[2], GSave.levelTotalScore[2], GSave.levelTPQ[2],
			GSave.notes[2, 1], GSave.notes[2, 2], GSave.oldScores[2, 3], GSave.oldScores[2, 4], GSave.oldSpeeds[2, 4], GSave.powerupsActive[5] });
		Assert.Equal(3, PlayerPrefs.GetInt("currentIslandNum2"));
		GState.chapterNum = 1;
		// Powerups are stored per chapter, so chapter 1 loads none of chapter 2's.
		GSave.loadPowerupValues();
		Assert.Equal(0, GSave.powerupsActive[5]);
	}

	// The profile, chapters played, seasons completed, achievements and saved snapshots come back as saved.
	[Fact]
	public void ProfileAndListsRoundTrip() {
		GSave.pName = "Asha Rao";
		GSave.pGrade = "10";
		GSave.age = 15;
		GSave.savePlayerNguiData();
		GSave.chaptersPlayed = new List<int> { 3, 1 };
		GSave.saveChaptersPlayed();
		GSave.seasonsCompleted = new List<int> { 2 };
		GSave.saveSeasonsCompleted();
		GSave.achievementsUnlocked.Add("ACHIEVEMENT_ID_02", true);
		GSave.achievementsUnlocked.Add("ACHIEVEMENT_ID_09", true);
		GSave.saveAchievements();
		PlayerPrefs.SetInt("numTreasureAttemptSnapshots", 1);
		PlayerPrefs.SetString("treasureAttemptSnapshot1", "{\"kc\":5}");
		// The name and grade are cleared so the asserted values can only come from the load.
		GSave.pName = GSave.pGrade = null;
		GSave.readPlayerNguiData();
		GSave.loadChaptersPlayed();
		GSave.loadSeasonsCompleted();
		GSave.loadAchievements();
		GSave.LoadSnapshots();
		Assert.Equal(("Asha Rao", "10", 15, 1), (GSave.pName, GSave.pGrade, GSave.age, GSave.bRegistered));
		Assert.Equal(new[] { 3, 1 }, GSave.chaptersPlayed);
		Assert.Equal(new[] { 2 }, GSave.seasonsCompleted);
		Assert.Equal(new[] { "ACHIEVEMENT_ID_02", "ACHIEVEMENT_ID_09" }, GSave.achievementsUnlocked.Keys);
		// Only treasure snapshots were written, so the attempt list stays empty.
		Assert.Empty(GSave.savedAttemptData);
		Assert.Equal(new[] { "{\"kc\":5}" }, GSave.savedTreasureData);
	}

	// Missing list entries are skipped on load, and fewer achievements than saved overwrite nothing.
	[Fact]
	public void GapsAreSkippedAndFewerAchievementsKeepTheSaved() {
		// The count is 3 but entry 2 is missing. Loading skips the gap and gives [4, 6].
		PlayerPrefs.SetInt("numChaptersPlayed", 3);
		PlayerPrefs.SetInt("chaptersPlayed1", 4);
		PlayerPrefs.SetInt("chaptersPlayed3", 6);
		// The count says 2 but only entry 2 exists, so a single achievement loads.
		PlayerPrefs.SetInt("numAchieventsUnlocked", 2);
		PlayerPrefs.SetString("achUnlocked2", "ACHIEVEMENT_ID_05");
		GSave.loadChaptersPlayed();
		GSave.loadAchievements();
		Assert.Equal(new[] { 4, 6 }, GSave.chaptersPlayed);
		Assert.Equal(new[] { "ACHIEVEMENT_ID_05" }, GSave.achievementsUnlocked.Keys);
		GSave.achievementsUnlocked = new Dictionary<string, bool> { { "ACHIEVEMENT_ID_01", true } };
		// One achievement is fewer than the two saved, so nothing is written. Entry 2 keeps its
		// old value and entry 1 stays missing (GetString returns "").
		GSave.saveAchievements();
		Assert.Equal("ACHIEVEMENT_ID_05", PlayerPrefs.GetString("achUnlocked2"));
		Assert.Equal("", PlayerPrefs.GetString("achUnlocked1"));
	}

	// Init indexes the chapter's question, question-only and solution images by the numbers in their names.
	[Fact]
	public void InitIndexesTheQuestionImages() {
		// The temp folder name includes the process id so that parallel test runs don't share one
		// folder.
		string root = Resources.root, temp = Path.Combine(Path.GetTempPath(), "kk-images-" + System.Environment.ProcessId);
		string[] files = { "Question images/1/1.2.3", "Question images/1/1.4.1", "Question only images/1/1.2.3.1", "Solution images/1/1.5.2.2" };
		foreach (string file in files) {
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(temp, file)));
			// The ".txt" is dropped when Resources loads by path, so the sprite names below have
			// no extension.
			File.WriteAllText(Path.Combine(temp, file + ".txt"), "placeholder");
		}
		try {
			Resources.root = temp;
			GSave.init();
		} finally {
			Resources.root = root;
			Directory.Delete(temp, true);
		}
		// The chapter prefix is dropped from the key: "1.4.1" in chapter 1 is keyed (4, 1).
		Assert.Equal("1.4.1", GSave.qImageSpriteList[GSave.qImageDict[new QImageTuple(4, 1)]].name);
		Assert.Equal(2, GSave.qImageDict.Count);
		Assert.Equal(0, GSave.qImageOnlyDict[new QImageTriple(2, 3, 1)]);
		Assert.Equal("1.5.2.2", GSave.solutionSpriteList[GSave.solutionDict[new QImageTriple(5, 2, 2)]].name);
	}

	// The shark plays its frames once and stays on the last; the bubble loops until stopped.
	[Fact]
	public void SharkPlaysOnceBubbleLoops() {
		SharkAnimator shark = Scenes.Spawn<SharkAnimator>("shark");
		BubbleAnimator bubble = Scenes.Spawn<BubbleAnimator>("bubble");
		// At 2 fps each frame shows for 0.5 s. Three frames let the shark stop on frame2 while the
		// bubble wraps to frame0.
		shark.frames = bubble.frames = Frames(3);
		shark.framesPerSecond = bubble.framesPerSecond = 2;
		// Before PlayAnim the shark stays on its first frame.
		Host.Step(0.25f);
		Assert.Equal("frame0", Shown(shark));
		shark.PlayAnim();
		bubble.PlayAnim();
		Host.Run(0.5f, 0.25f);
		Assert.Equal(("frame1", "frame1"), (Shown(shark), Shown(bubble)));
		// 1.5 s after play, three frame steps have passed. The shark is clamped at frame2, and the
		// bubble has gone 3 mod 3 = 0.
		Host.Run(1f, 0.25f);
		Assert.Equal(("frame2", "frame0"), (Shown(shark), Shown(bubble)));
		bubble.StopAnim();
		// After StopAnim the bubble holds its current frame, and the shark stays on its last.
		Host.Run(2f, 0.25f);
		Assert.Equal(("frame2", "frame0"), (Shown(shark), Shown(bubble)));
	}

	// A burst emits particles for 0.2 s, then stops.
	[Fact]
	public void BubbleBurstEmitsBriefly() {
		GameObject go = new GameObject("bubbles");
		ParticleSystem ps = go.AddComponent<ParticleSystem>();
		BubbleEmitter emitter = go.AddComponent<BubbleEmitter>();
		emitter.particlePerSecond = 40;
		// This second before the burst adds nothing, so the count below is the burst's alone.
		Host.Run(1f, 0.25f);
		emitter.StartBurst();
		Host.Run(2f, 0.25f);
		Assert.Equal(20, ps.particleCount);
	}

	// A shot flies from start to end in a second, then plays the hit blast once.
	[Fact]
	public void ShotFliesThenBlasts() {
		BulletEmitter gun = Scenes.Spawn<BulletEmitter>("bulletGuy");
		gun.hitBlastFrames = Frames(2);
		gun.framesPerSecond = 4;
		gun.startPos = new Vector3(-4, 0, 0);
		gun.endPos = new Vector3(4, 1, 0);
		Host.Step();
		gun.FireBullet();
		Assert.True(gun.bullet.activeSelf);
		// 1.1 s is just past the one-second flight, so the shot has landed and the blast has
		// begun.
		Host.Run(1.1f);
		Assert.Equal(gun.endPos, gun.transform.localPosition);
		Assert.False(gun.bullet.activeSelf);
		Assert.True(gun.hitAnim.activeSelf);
		Assert.Equal("frame0", gun.hitBlastSprite.sprite.name);
		// At 4 fps the second of the two frames shows after 0.25 s. After that the blast hides
		// itself.
		Host.Run(1f);
		Assert.Equal("frame1", gun.hitBlastSprite.sprite.name);
		Assert.False(gun.hitAnim.activeSelf);
	}

	// GUI space (top left origin) to the screen point the host clicks.
	static void ClickGui(float x, float y) {
		// The screen origin is at the bottom, so GUI y is flipped against the screen height.
		Host.Click(new Vector2(x, Screen.height - y));
		// The click is handled over the next two frames.
		Host.Step();
		Host.Step();
	}

	// "start ad" before "Init AD" shows nothing; after it, the loaded interstitial shows and the next loads.
	[Fact]
	public void TestAdScriptShowsAnInterstitial() {
		MainCamera();
		Scenes.Spawn<TestAdScript>("TestAdScript");
		ClickGui(600, 140);
		Assert.Equal(0, GoogleMobileAd.interstitialsShown);
		ClickGui(60, 60);
		Assert.True(GoogleMobileAd.IsInited);
		// Init configures the controller with the video ad unit, which serves the interstitial.
		Assert.Equal(GRead.VIDEO_AD_UNIT, SA_Singleton<AndroidAdMobController>.instance.interstitialUnitId);
		ClickGui(600, 140);
		// One more frame lets the shown interstitial be counted and the next one load.
		Host.Step();
		Assert.Equal(1, GoogleMobileAd.interstitialsShown);
		Assert.True(GoogleMobileAd.interstitialLoaded);
	}

	// Space sends the super brainiac data, X fetches it back; with the server down the error is logged.
	[Theory]
	[InlineData(false, "[LcKcgetAllTheData] Response: {\"data\":[{\"emailid\":\"testplayer@mail.example\"")]
	[InlineData(true, "[LcKcDataRequest] Error: ")]
	public void TestLcKcSendsAndFetches(bool down, string logged) {
		Server.unreachable = down;
		// The flag is reset in finally so a failure can't leave the server down for later tests.
		try {
			Scenes.Spawn<TestLcKc>("TestLcKc");
			Host.Key(KeyCode.Space);
			// One frame is needed for the send, and two for the fetch's request and response.
			Host.Step();
			Host.Key(KeyCode.X);
			Host.Step();
			Host.Step();
		} finally {
			Server.unreachable = false;
		}
		Assert.Contains(Host.Log, l => l.StartsWith(logged));
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	// X before anything was sent: the server's "Not Success" is no data, and nothing is read from it.
	[Fact]
	public void TestLcKcFetchOfUnsentDataFindsNone() {
		Scenes.Spawn<TestLcKc>("TestLcKc");
		Host.Key(KeyCode.X);
		Host.Step();
		Host.Step();
		Assert.Contains(Host.Log, l => l.StartsWith("[LcKcgetAllTheData] Response: {\"data\":[{\"name\":\"Not Success\""));
		Assert.DoesNotContain("<< success >>", Host.Log);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
	}

	// The treasure JSON is posted and saved for the user; with the server down the error is the result.
	[Theory]
	[InlineData(false, "-- Response result: {\"saved\":true}")]
	[InlineData(true, "-- Response result: ")]
	public void TestJsonSavingPostsTreasureJson(bool down, string logged) {
		Server.unreachable = down;
		try {
			Scenes.Spawn<TestJsonSaving>("TestJsonSaving");
			Host.Step();
			Host.Step();
		} finally {
			Server.unreachable = false;
		}
		// With the server down the result is empty, so "saved" must appear exactly when the server
		// is up.
		Assert.Contains(Host.Log, l => l.StartsWith(logged) && l.Contains("saved") != down);
		if (!down)
			Assert.Contains("\"chapterID\":\"" + GRead.chapterCode[0] + "\"", Server.users["123456789012345678901"].treasureSnapshots[0]);
	}

	// Letter keys show the four sprites; Space loads the slides, V loads the sound and B plays it.
	[Fact]
	public void TestDynamicContentSwapsAndLoads() {
		TestDynamicContent content = Scenes.Spawn<TestDynamicContent>("TestDynamicContent");
		content.myFruit = Frames(4);
		string shown = "";
		// The keys are pressed out of order. A, S, D and F map to frames 0 to 3, and Space swaps
		// in the slide.
		foreach (KeyCode key in new[] { KeyCode.D, KeyCode.A, KeyCode.F, KeyCode.S, KeyCode.Space }) {
			Host.Key(key);
			Host.Step();
			shown += content.image.GetComponent<SpriteRenderer>().sprite.name + " ";
		}
		Assert.Equal("frame2 frame0 frame3 frame1 slide ", shown);
		Host.Key(KeyCode.V);
		Host.Step();
		Host.Key(KeyCode.B);
		Host.Step();
		Assert.Equal(new[] { "10.1.1" }, Host.Played);
	}

	// A one-finger drag pans the camera against the drag up to its bounds; two fingers do nothing.
	[Theory]
	[InlineData(1, 15f, -10f)]
	[InlineData(2, 0f, 0f)]
	public void TestCameraScriptPansWithinBounds(int fingers, float x, float y) {
		GameObject cam = MainCamera();
		Scenes.Spawn<TestCameraScript>("TestCameraScript");
		for (int i = 0; i < fingers; i++)
			Host.Touch(new Vector2(640 + i * 50, 360), TouchPhase.Began);
		Host.Step();
		for (int i = 0; i < fingers; i++)
			Host.Touch(new Vector2(440 + i * 50, 560), TouchPhase.Moved);
		Host.Run(3f);
		Vector3 at = cam.transform.position;
		Assert.Equal((x, y, -10f), ((float)System.Math.Round(at.x, 2), (float)System.Math.Round(at.y, 2), (float)System.Math.Round(at.z, 2)));
	}

	// A puts image1 on the NGUI sprite; the notes and skills views swap.
	[Fact]
	public void CameraPanSwapsSpriteAndDisableSwapsViews() {
		Test_CameraPan pan = Scenes.Spawn<Test_CameraPan>("Test_CameraPan");
		TestDisable views = Scenes.Spawn<TestDisable>("TestDisable");
		Host.Key(KeyCode.A);
		Host.Step();
		Assert.Same(pan.image1, pan.ngui.sprite2D);
		views.activateNotes(views.headerButton);
		Assert.Equal((false, true, true), (views.scrollViewSkills.activeSelf, views.headerButton.activeSelf, views.scrollViewNotes.activeSelf));
		views.deactivateNotes(views.headerButton);
		Assert.Equal((true, false, false), (views.scrollViewSkills.activeSelf, views.headerButton.activeSelf, views.scrollViewNotes.activeSelf));
	}

	static InvDatabase Database(params InvBaseItem[] items) {
		InvDatabase db = new GameObject("database").AddComponent<InvDatabase>();
		db.items.AddRange(items);
		return db;
	}

	// The listed ids are equipped with a quality and a level within the item's range; an unknown id
	// is warned about; then the script removes itself.
	[Fact]
	public void EquipItemsEquipsTheListedIds() {
		Database(new InvBaseItem { id = 1, slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 5 },
			new InvBaseItem { id = 2, slot = InvBaseItem.Slot.Shield, minItemLevel = 7, maxItemLevel = 7 });
		EquipItems equip = Scenes.Spawn<EquipItems>("hero");
		equip.itemIDs = new[] { 2, 99, 1 };
		GameObject hero = equip.gameObject;
		Host.Step();
		InvGameItem[] slots = hero.GetComponent<InvEquipment>().equippedItems;
		InvGameItem weapon = slots[(int)InvBaseItem.Slot.Weapon];
		Assert.Equal((1, 2, 7), (weapon.id, slots[(int)InvBaseItem.Slot.Shield].id, slots[(int)InvBaseItem.Slot.Shield].itemLevel));
		Assert.InRange(weapon.itemLevel, 3, 5);
		Assert.InRange((int)weapon.quality, 0, 11);
		// The unknown id 99 is skipped with a warning, and the other ids are still equipped.
		Assert.Contains("Can't resolve the item ID of 99", Host.Log);
		Assert.Null(hero.GetComponent<EquipItems>());
	}

	// A click equips a random item of the first database; without equipment or items it does nothing.
	[Theory]
	[InlineData(true, 2, 1)]
	[InlineData(false, 2, 0)]
	[InlineData(true, 0, 0)]
	public void EquipRandomItemOnClick(bool withEquipment, int items, int equipped) {
		InvDatabase db = Database();
		for (int i = 0; i < items; i++)
			db.items.Add(new InvBaseItem { id = 10 + i, slot = InvBaseItem.Slot.Boots, minItemLevel = 1, maxItemLevel = 9 });
		EquipRandomItem random = Scenes.Spawn<EquipRandomItem>("EquipRandomItem");
		// The equipment is kept before it is cleared on the script, so the asserts can still read
		// it.
		InvEquipment equipment = random.equipment;
		if (!withEquipment)
			random.equipment = null;
		random.gameObject.SendMessage("OnClick");
		InvGameItem boots = equipment.equippedItems[(int)InvBaseItem.Slot.Boots];
		Assert.Equal(equipped, boots == null ? 0 : 1);
		if (boots != null)
			Assert.Same(db.items[boots.id], boots.baseItem);
		// Neither a missing equipment nor an empty database logs anything.
		Assert.Empty(Host.Log);
	}
}
