// The question bank: the current chapter's lists, the empty seasons 11..13, and the lookup by chapter.
public partial class G_QuestionBank {

	/// <summary>
	/// These three have no initial value here, so they stay null until another part of the class
	/// assigns them.
	/// </summary>
	public static string[] questions, treasureListA, treasureListB;

	/// <summary>
	/// Seasons 11 to 13 hold empty arrays, so their lookup gives zero questions rather than null.
	/// </summary>
	public static string[] questions11 = new string[0], questions12 = new string[0], questions13 = new string[0];
	public static string[] treasureList11A = new string[0], treasureList11B = new string[0];
	public static string[] treasureList12A = new string[0], treasureList12B = new string[0];
	public static string[] treasureList13A = new string[0], treasureList13B = new string[0];

	public static string[] getQuestionBank(int chapterNum) {
		// Chapters count from 1: chapter 1 gives questions1 and chapter 13 gives questions13,
		// while 0 or 14 throws. The array is rebuilt on each call, so it picks up any later
		// reassignment of the fields.
		return new string[][] { questions1, questions2, questions3, questions4, questions5, questions6, questions7,
			questions8, questions9, questions10, questions11, questions12, questions13 }[chapterNum - 1];
	}
}
