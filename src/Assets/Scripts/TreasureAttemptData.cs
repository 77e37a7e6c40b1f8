/*
 * Plain record of a chapter ID, currency amount, timestamp and question list.
 */
using System.Collections.Generic;

public class TreasureAttemptData
{
	public string chapterID;
	public int knowledgeCurrency;
	public string timeStamp;
	public List<QuestionData> questions;
}
