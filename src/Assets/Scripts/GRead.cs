/*
 * Holds the game's fixed data as static fields: per-chapter tables, per-level names and video
 * addresses, leaderboard IDs, server and bundle settings, and player-facing text. The
 * one-dimensional chapter arrays run in parallel, so one chapter index from 0 to 9 picks matching
 * entries from each. levelNames and videoLinks are read as [chapter, level] and pad short chapters
 * with empty strings. A second group of thirteen-entry arrays lines up by a separate index, and
 * the level description and mission texts line up by level. Apart from the cache path property,
 * nothing is computed; values are set once when the type initializes.
 */
using UnityEngine;

/// <summary>
/// Fields initialize in textual order when the type is first touched; none refers to another, so
/// reordering them changes nothing. Because the arrays are only readonly references, any caller can
/// still overwrite an element, and that change is seen by all other readers for the rest of the
/// run.
/// </summary>
public static class GRead {

	/// <summary>
	/// Matches the length of gameName, chapterCode, chapterSkillStartValue, bookCode,
	/// totalNumberOfLevels, learningLeaderBoard and knowledgeLeaderBoard, and the first dimension
	/// of levelNames and videoLinks. Adding a chapter means growing all of these together, or
	/// lookups past the shorter ones throw IndexOutOfRangeException.
	/// </summary>
	public static readonly int numberOfChapters = 10;
	
	/// <summary>
	/// Every chapterCode entry starts with this prefix, and bundlePrefix is the same text in lower
	/// case, so a change here has to be copied into both by hand.
	/// </summary>
	public static readonly string appCode = "10M";

	public static readonly int currencyForSword = 1500;

	/// <summary>
	/// Thirteen ascending thresholds that start at 1000 and step by 600. Entry i is 1000 + 600 * i,
	/// so index 5 gives 4000 and index 12 gives 8200. The count matches seasonName and
	/// animalStartIndex, so one index can address all three.
	/// </summary>
	public static readonly int[] cutOffKnowledgeCurrency = {1000,
		1600,
		2200,
		2800,
		3400,
		4000,
		4600,
		5200,
		5800,
		6400,
		7000,
		7600,
		8200
	}; 
	/// <summary>
	/// Thirteen titles, one per entry of cutOffKnowledgeCurrency and animalStartIndex, not one per
	/// chapter. The number inside each title is the index plus one.
	/// </summary>
	public static readonly string[] seasonName = {
		"Season 1: The Beginning of the End",
		"Season 2: Run For Life",
		"Season 3: The Shark Assault",
		"Season 4: The Killer Croc",
		"Season 5: Don't Look Back",
		"Season 6: The Wisdom Warrior",
		"Season 7: Walrus War",
		"Season 8: Run Like Hell",
		"Season 9: The Furious Hunt",
		"Season 10: Battle Beast",
		"Season 11: Do or Die",
		"Season 12: Dawn of War",
		"Season 13: The Final Frontier"
	};
	
	/// <summary>
	/// Chapter titles in chapter-index order, which differs from the book order held in bookCode.
	/// Index 0, "Surface Area", pairs with book "10", and index 9, "Real Numbers", pairs with book
	/// "1".
	/// </summary>
	public static readonly string[] gameName = {
		"Surface Area",
		"Polynomials",
		"Linear Equations",
		"Quadratic Equations",
		"Arithmetic Progression",
		"Triangles",
		"Trigonometry",
		"Coordinate Geometry",
		"Circles",
		"Real Numbers"
	};
	
	/// <summary>
	/// For each index, the digits after the shared prefix equal that index's bookCode. For example,
	/// index 0 is "10M0010" with book "10", and index 1 is "10M0002" with book "2".
	/// </summary>
	public static readonly string[] chapterCode = {
		"10M0010",
		"10M0002",
		"10M0003",
		"10M0004",
		"10M0005",
		"10M0006",
		"10M0007",
		"10M0008",
		"10M0009",
		"10M0001"
	};
	
	/// <summary>
	/// Each entry equals the previous entry plus the previous chapter's totalNumberOfLevels. For
	/// example, 28 + 8 = 36, then 36 + 14 = 50 for the chapter after the 14-level one. Keeping this
	/// pattern means a change to one chapter's level count must shift every later entry by the same
	/// amount.
	/// </summary>
	public static readonly int[] chapterSkillStartValue = {
		2,
		8,
		12,
		20,
		24,
		28,
		36,
		50,
		54,
		62
	};

	/// <summary>
	/// The book number as a string for each chapter index. It is also the trailing number of the
	/// chapterCode at the same index.
	/// </summary>
	public static readonly string[] bookCode = {
		"10",
		"2",
		"3",
		"4", 
		"5",
		"6",
		"7",
		"8",
		"9",
		"1"
	};
	/// <summary>
	/// Level counts per chapter, which add up to 66. Each value is the number of leading non-empty
	/// cells in that chapter's row of levelNames and videoLinks. The largest, 14, sets the second
	/// dimension of both tables.
	/// </summary>
	public static readonly int[] totalNumberOfLevels = {6,4,8,4,4,8,14,4,8,6}; 
	
	
	/// <summary>
	/// Built on every read from Unity's per-application writable folder rather than stored when the
	/// type initializes. The trailing "/" lets callers append a file name directly.
	/// </summary>
	public static string CacheDirectory {
		get {
			return Application.persistentDataPath + "/" ; 	
	  	}
	}
	/// <summary>
	/// A rectangular [10, 14] table indexed [chapter, level]. Cells past totalNumberOfLevels for a
	/// chapter hold string.Empty, so GetLength(1) is always 14 and cannot stand in for a chapter's
	/// real level count. For example, [6, 13] is the last filled cell, while [1, 4] is empty
	/// because that chapter has 4 levels.
	/// </summary>
	public static readonly string[,] levelNames = {
		{
			"Area of familiar Solids",
			"Volume of familiar Solids",
			"Surface Area of Combined Solids",
			"Volume of Combined Solids",
			"Conversion of Solids",
			"Frustum of a Cone",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"Basics of a polynomial",
			"Geometrical Meaning",
			"Zeros of a Polynomial",
			"Division of Polynomial",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"Prerequisite (LE)",
			"Geometric Interpretation",
			"Pair of Linear Equations",
			"Conditions for Solution",
			"Substitution Method",
			"Elimination Method",
			"Cross Multiplication Method",
			"Reducible Equations",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"Definition of QE",
			"Factorization Method",
			"Completing the Squares",
			"Quadratic Formula",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"Definition of AP",
			"Nth Term of Arithmetic Progression",
			"Sum of First n Terms of an AP",
			"Bonus Level (AP)",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"Similar Figures-1",
			"Similar Figures-2",
			"Basic Proportionality Theorem",
			"AAA & AA Similarity of Triangles",
			"SSS & SAS Similarity of Triangles",
			"Areas of Similar Triangles",
			"Pythagoras Theorem",
			"Bonus Level",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"Definition of Angles",
			"Complementary & Supplementary",
			"Angles of Triangle",
			"Naming Sides of Right Triangle",
			"Definition of Pythagoras Theorem",
			"Longest side in Right Triangle",
			"Trigonometric Ratio-1",
			"Trigonometric Ratio-2",
			"Values at Common angle-1",
			"Values at Common angle-2",
			"Ratios of Complementary Angle",
			"Pythagorean Identity",
			"Angle of Elevation and Depression",
			"Application Problems"
		},
		{
			"Prerequisite (Coordinate Geometry)",
			"Distance Formula",
			"Section Formula",
			"Area of Triangle",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"Prerequisite (Circles)",
			"Tangent to a Circle",
			"Tangent from a point",
			"Theorems (Circles)",
			"Sector & Segment of Circle",
			"Sector of a circle",
			"Segment of a circle",
			"Application Examples",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"Algorithm and Lemma",
			"Basics of Factors",
			"Euclid's Division Lemma",
			"Fundamental Theorem",
			"Expansion in factorisation",
			"Bonus Level (Real Numbers)",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		}
	};
	/// <summary>
	/// Same [chapter, level] shape and padding as levelNames, so a valid level index for one is
	/// valid for the other. Several neighbouring levels share one link, and the cells mix
	/// full-page, short and embed address forms. Each string is handed out exactly as written.
	/// </summary>
	public static readonly string[,] videoLinks = {
		{
			"http://www.youtube.com/watch?v=-fwCNbeN3IU",
			"http://www.youtube.com/watch?v=z-yZVCM0DhE",
			"http://www.youtube.com/watch?v=uiMqRfdU1CY",
			"http://www.youtube.com/watch?v=uiMqRfdU1CY",
			"http://www.youtube.com/watch?v=uiMqRfdU1CY",
			"http://www.youtube.com/watch?v=3yGXMX4ULT4",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"https://www.youtube.com/watch?v=IWigvJcCAJ0",
			"https://www.youtube.com/watch?v=IKyUuvulIbk",
			"https://www.youtube.com/watch?v=bNQY0z76M5A",
			"https://www.youtube.com/watch?v=iulx0z1lz8M",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"https://www.youtube.com/watch?v=IWigvJcCAJ0",
			"https://www.youtube.com/watch?v=IKyUuvulIbk",
			"https://www.youtube.com/watch?v=bNQY0z76M5A",
			"https://www.youtube.com/watch?v=iulx0z1lz8M",
			"https://www.youtube.com/watch?v=_cooC3yG_p0",
			"https://www.youtube.com/watch?v=_cooC3yG_p0",
			"https://www.youtube.com/watch?v=cYw4MFWsB6c",
			"https://www.youtube.com/watch?v=cYw4MFWsB6c",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"https://www.youtube.com/watch?v=IWigvJcCAJ0",
			"https://www.youtube.com/watch?v=IKyUuvulIbk",
			"https://www.youtube.com/watch?v=bNQY0z76M5A",
			"https://www.youtube.com/watch?v=iulx0z1lz8M",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"https://www.youtube.com/watch?v=IWigvJcCAJ0",
			"https://www.youtube.com/watch?v=IKyUuvulIbk",
			"https://www.youtube.com/watch?v=bNQY0z76M5A",
			"https://www.youtube.com/watch?v=iulx0z1lz8M",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"http://youtu.be/edtFK_7uViQ?t=25s",
			"http://youtu.be/edtFK_7uViQ?t=25s",
			"http://youtu.be/esEj5CGs8r4?t=12s",
			"http://youtu.be/esEj5CGs8r4?t=12s",
			"http://youtu.be/daE_2DZQ2Pw?t=17s",
			"http://youtu.be/daE_2DZQ2Pw?t=17s",
			"http://youtu.be/rvWz4n2x0HY?t=12s",
			"http://youtu.be/rvWz4n2x0HY?t=12s",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"http://www.youtube.com/embed/B3DVb7ps02g",
			"http://www.youtube.com/embed/B3DVb7ps02g",
			"http://www.youtube.com/embed/ngtLC7h7_ow",
			"http://www.youtube.com/embed/ngtLC7h7_ow",
			"http://www.youtube.com/embed/0CZFUxHoE5A",
			"http://www.youtube.com/embed/0CZFUxHoE5A",
			"http://www.youtube.com/embed/OErfIv_YX6s",
			"http://www.youtube.com/embed/OErfIv_YX6s",
			"http://www.youtube.com/embed/m_P9oY3EiaI",
			"http://www.youtube.com/embed/m_P9oY3EiaI",
			"http://www.youtube.com/embed/YMxuU58Ool0",
			"http://www.youtube.com/embed/YMxuU58Ool0",
			"http://www.youtube.com/embed/nVPBnOrsJQY",
			"http://www.youtube.com/embed/nVPBnOrsJQY"
		},
		{
			"http://www.youtube.com/watch?v=QYAnXiZC5kQ",
			"http://www.youtube.com/watch?v=yLlXOSAwpDw",
			"http://www.youtube.com/watch?v=XYWpfpbqdbA",
			"http://www.youtube.com/watch?v=0sFZNb5Tt4g",
			string.Empty,
			string.Empty,     
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{ 
			"http://www.youtube.com/watch?v=eqs0VaBvg3Y",
			"http://www.youtube.com/watch?v=gl6p3UynrIQ",
			"http://www.youtube.com/watch?v=l7BX-UPxEn8",
			"http://www.youtube.com/watch?v=t2BCyexezkI",
			"http://www.youtube.com/watch?v=cY4huPW85HU",
			"http://www.youtube.com/watch?v=JEU580_rep4",
			"http://www.youtube.com/watch?v=DzJO7AEaSwM",
			"http://www.youtube.com/watch?v=DzJO7AEaSwM",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		{
			"http://www.youtube.com/watch?feature=player_embedded&v=bGRf2gM4U1E",
			"http://www.youtube.com/watch?feature=player_embedded&v=bGRf2gM4U1E",
			"http://www.youtube.com/watch?feature=player_embedded&v=8CluknrLeys",
			"http://www.youtube.com/watch?feature=player_embedded&v=cLP7INqs3JM",
			"http://www.youtube.com/watch?feature=player_embedded&v=cLP7INqs3JM",
			"http://www.youtube.com/watch?feature=player_embedded&v=q_wstDWjnKQ",
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		}
	};
	
	/// <summary>
	/// One leaderboard identifier per chapter index, in the same order as gameName. The strings are
	/// opaque and are passed through without being parsed.
	/// </summary>
	public static readonly string[] learningLeaderBoard = {
		"CggIuMbS4yYQAhAZ",
		"CggIuMbS4yYQAhAJ",
		"CggIuMbS4yYQAhAL",
		"CggIuMbS4yYQAhAN",
		"CggIuMbS4yYQAhAP",
		"CggIuMbS4yYQAhAR",
		"CggIuMbS4yYQAhAT",
		"CggIuMbS4yYQAhAV",
		"CggIuMbS4yYQAhAX",
		"CggIuMbS4yYQAhAH",
	};
	
	/// <summary>
	/// Runs in parallel with learningLeaderBoard: the same index selects the same chapter's
	/// knowledge board.
	/// </summary>
	public static readonly string[] knowledgeLeaderBoard = {
		"CggIuMbS4yYQAhAa",
		"CggIuMbS4yYQAhAK",
		"CggIuMbS4yYQAhAM",
		"CggIuMbS4yYQAhAO",
		"CggIuMbS4yYQAhAQ",
		"CggIuMbS4yYQAhAS",
		"CggIuMbS4yYQAhAU",
		"CggIuMbS4yYQAhAW",
		"CggIuMbS4yYQAhAY",
		"CggIuMbS4yYQAhAI",
	};
	
	/// <summary>
	/// Leaderboard identifiers that span all chapters, kept apart from the per-chapter arrays.
	/// </summary>
	public static readonly string overallLearningLeaderboardCurrency = "CggIuMbS4yYQAhAF";
	public static readonly string overallKnowledgeLeaderboardCurrency = "CggIuMbS4yYQAhAG";
	
	public static readonly string VIDEO_AD_UNIT = "YOUR_AD_UNIT_ID";
	
	/// <summary>
	/// appVersion and versionNumber are two separate strings, and neither is derived from the
	/// other, so each must be updated on its own.
	/// </summary>
	public static readonly string appVersion = "14.4";
	public static readonly string regURL = "http://api.alviro.example/product/functions.php";
	public static readonly string regGame = "KnowledgeKombat-10-Maths";
	
	/// <summary>
	/// Ends with "/" so a bundle file name can be appended directly, the same convention
	/// CacheDirectory follows.
	/// </summary>
	public static readonly string bundleUrl = "http://api.alviro.example/bundles/android/";
	public static readonly string bundlePrefix = "10m";
	/// <summary>
	/// The same identifier appears as the id parameter inside rateUrl, so changing one without the
	/// other leaves them out of step.
	/// </summary>
	public static readonly string bundleId = "com.tallalia.tenthmaths";
	public static readonly string productName = "Maths Kombat III";

	
	public static readonly string unityKey = "YOUR_UNITY_PROJECT_KEY";
	public static readonly string rateUrl = "https://play.google.com/store/apps/details?id=com.tallalia.tenthmaths";
	public static readonly string googlePKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	public static readonly string versionNumber = "0.4";

	/// <summary>
	/// Thirteen entries that cycle 0, 1, 2, so the value at index i is i % 3. For example, index 7
	/// gives 1 and index 12 gives 0. The count matches seasonName and cutOffKnowledgeCurrency.
	/// </summary>
	public static readonly int[] animalStartIndex = {
		0,
		1,
		2,
		0,
		1,
		2,
		0,
		1,
		2,
		0,
		1,
		2,
		0
	};

	/// <summary>
	/// Five strings share one static readonly declaration, separated by commas, so adding another
	/// needs only a new name and value before the semicolon.
	/// </summary>
	public static readonly string 
	feedbackLink = "https://docs.google.com/forms/d/1FoOwFWkNuZJ04Muy2Hd0admKf7Muzg_ydwf_kvTQNiE/viewform",
	
	shareSubject = "Edu Is Fun: Play to Learn",
	
	shareText = "Beat my score in Knowledge Kombat. Visit www.alviro.example today!!!",
	
	shareTitle = "Share",
	
	rateText = "Love playing Knowledge Kombat? Rate us on Playstore.";
	

	
	
	/// <summary>
	/// levelDescription and levelMission share one declaration and hold 48 entries each. The inline
	/// labels count from 1, so label N sits at index N - 1, and the same index picks a level's
	/// description and its mission. Inserting into one array without the other shifts every later
	/// pair out of step.
	/// </summary>
	public static readonly string[] levelDescription = {/*1Start*/
		"Your adventure starts here with your first quest. Beware, You'll make a tasty meal to the sharks!",
		/*2*/"Glad you did not make a tasty meal to the shark. You are at Crabby Beach now.",
		/*3*/"Crazyyy! You are awesome. Coral Reef welcomes you to a new world. ",
		/*4*/"Now, you are at the Pearl world. ", 
		/*5*/"Awesome! You did well… You are at the garbage beach now.",
		/*6*/"Cheers! You made it to the Turtle world.",
		/*7*/"Crazyyyy! You are in the Happy World now.",
		/*8*/"Great Grampa John (Sea Horse) welcomes you to his world. ",
		/*9*/"You are now in the Pirana World. ",
		/*10*/"Great ! You are in the Cute Jelly fish world. ",
		/*11*/"Whooah! You are Amazing. You are at Stunt City Beach now. ",
		/*12*/"Yayy.. We are at the Star beach. See how beautiful it is…",
		/*13*/"You are doing great. Welcome to the Bubble Island.",
		/*14*/"You are Awesome. ", 
		/*15*/"Hurray! You are in the angel fish world. ", 
		/*16*/"Kudos ! You are in the Octopus world. ", 
		/*17*/"Welcome to the Abby Land.King Frog is here to cheer you up in the island.",
		/*18*/"You are doing great. Crown fish welcomes you to their kingdom.",
		/*19*/"Ratetello island welcomes you.",
		/*20*/"Hurray! You are in the Nicholas island",
		/*21*/"Crazyyy! You seem to be smart. Aunt Goose is here to cheer you up.",
		/*22*/"Rainbow Fish welcomes you to their Colouful island",
		/*23*/"Awesome. You are  enthusiastic. Monkeys in this island are happy to see you",
		/*24*/"You did great! Welcome to Kribsy beach",
		/*25*/"Gunny Bunny welcomes you to her island.",
		/*26*/"Yayyy. You are at the Greeny land now. ",
		/*27*/"Great! Now you are near the friendly Kangaroos",
		/*28*/"Superb. You are at the Squid island.",
		/*29*/"Tom expressed a doubt that you doesn't look like a fast learner",
		/*30*/"Glad that you are at the Pinny Island",
		/*31*/"Yayyy. Welcome to the land of Rhinos.",
		/*32*/"Kudos!!! Dolphins are happy to see you in their place.",
		/*33*/"Crazyyy! Look the Fox is also happy for your success.",
		/*34*/"You are awesome. Now, you are at the Star beach.",
		/*35*/"Welcome to the Grassy land",
		/*36*/"Come on!!!! Collecting shells is fun.",
		/*37*/"Now, you are at the beach of Pandas. Gao Gao, the baby Panda is looking for you",
		/*38*/"Here you are at the Creeper Island. Look at the Creeper fish. They look friendly",
		/*39*/"Good that you are successful till now. Baby Aries is waiting to cheer you up",
		/*40*/"Kudos! Welcome to the sick island. Surgeon fish are on prowl.",
		/*41*/"Great! Now you are in the island of Baby Calf",
		/*42*/"Welcome to the Shiny marble world.",
		/*43*/"Kudos!!! Your pet Jim has come to cheer you up.",
		/*44*/"Awesome. Aunt Aden is waiting for you on her island.",
		/*45*/"Hurray! You are in the Akela island",
		/*46*/"You did great! Welcome to  beach",
		
		/*47*/"Awesome! You have reached Piggy Island",
		
		/*48*/"You did great!!!"
		
	},
	 levelMission = {
		/*L1*/"Get 4 questions in a row correctly. Collect more coins by answering faster.",
		/*L2*/"Powerups help you to finish the quest easily. Collect the surprise gift from King Krab. ",
		/*L3*/"Beware of the venomous fish. ",
		/*L4*/"Search for a power up and collect it in the pearl world. Break the quest. Lets get crazy.",
		/*L5*/"Try and avoid garbage and finish the quest.",
		/*L6*/"Uncle Tom is on the Prowl. Seek his help in collecting a power up.",
		/*L7*/"Finish the quest happily and get a new boat.",
		/*L8*/"Something interesting is waiting for you... Check it out in the quest.",
		/*L9*/"Beware of Piranas. Touching Piranas may cause damage to your boat.",
		/*L10*/"Aunt Iris (Jelly fish) is gonna give you something interesting. Ask her what shez gonna give you?",
		/*L11*/"Dont fall in the eyes of whales and clear the quest carefully.",
		/*L12*/"Look for Miss Star world. She will help you. Get help from her and finish the quest.",
		/*L13*/"Have fun with bubbles and finish the quest.",
		/*L14*/"Help us finding the Nemo. Get a powerup in exchange.",
		/*L15*/"Seek help from the angel fish and finish the quest.",
		/*L16*/"Finish the quest and you will be the winner of Knowledge Kombat.",
		/*L17*/"Finish the quest and cheer the frog.",
		/*L18*/"Break the quest and Collect your gift from the crown fish!",
		/*L19*/"Don't forget to finish the quest looking at the cheering mouse.",
		/*L20*/"Don't ignore the octopus while breaking the quest. He might give you something interesting.",
		/*L21*/"Complete the quest successfully and reach the Colorful Island.",
		/*L22*/"Enjoy the colours and finish the quest. Seek the help of the colourful fish to reach the next island.",
		/*L23*/"Finish the quest and get a new boat.",
		/*L24*/"Break the quest and reach the Bunny Land.",
		/*L25*/"Finish the quest and collect more coins to impress the bunny",
		/*L26*/"Seek the help of green fish and finish the quest.",
		/*L27*/"Impress the Kangaroos by finishing the quest successfully",
		/*L28*/"Be careful with the Squids and complete the quest. Don't forget to collect the victory gift.",
		/*L29*/"Break the quest and collect more coins to prove your skills",
		/*L30*/"Beware of Urchin fish. They might hurt you when disturbed. Impress them to get a gift.",
		/*L31*/"Impress the Baby Rhino and get help to proceed further",
		/*L32*/"Finish the quest with ease and impress the dolphins",
		/*L33*/"Enjoy the company of fox and finish the quest. But be careful as the fox is wild.",
		/*L34*/"Finish the quest and seek help from the star fish",
		/*L35*/"Impress Baby Fawn and finish the quest",
		/*L36*/"You will get more fun than collecting shells, in breaking the quest. Go on and get a surprise",
		/*L37*/"Finish the quest and cheer the Panda",
		/*L38*/"Answer the questions correctly and collect the winning bonus gift before moving to next island.",
		/*L39*/"Enjoy the company of Aries, finish the quest and get a new boat",
		/*L40*/"Surgeon fish may give you something interesting. Find it out !!!",
		/*L41*/"Finish the quest and reach the Marble world",
		/*L42*/"Break the quest and shine like a marble to get a surprise",
		/*L43*/"Answer the questions and collect more number of coins to cheer him up",
		/*L44*/"Seek her help and break the quest",
		/*L45*/"Break the quest and collect more coins to impress Akela",
		/*L46*/"Something interesting is waiting for you... Check it out in the quest.",
		/*L47*/"Finish the quest and reach the Iceland successfully.",
		/*L48*/"Help us finding the nemo and finish the quest."
		
		
	};
	
	/// <summary>
	/// Four strings in one declaration, grouped into a locked pair and an unlocked pair of
	/// description and mission text.
	/// </summary>
	public static readonly string
	treasureDescriptionLocked = "Travel to holy treasure chest to unravel the mystery ! ",
	treasureMissionLocked = "Earn here by using the knowledge superpower the lamp has blessed you with!",

	treasureDescriptionUnlocked = "The treasure awaits you here! You have unlocked holy treasure chest!",
	treasureMissionUnlocked = "Earn here by using the knowledge superpower the lamp has blessed you with!";
	
}
