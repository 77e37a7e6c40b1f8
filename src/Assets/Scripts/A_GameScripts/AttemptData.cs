/*
 * Plain data for one skill attempt, with defaults and the questions answered in it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttemptData 
{
	public int skillID = 1;
	public bool success = false;
	public int currency = 0;
	/// <summary>
	/// Taken when the object is created, as local time in the default string format.
	/// </summary>
	public string timeStamp = System.DateTime.Now.ToString();
	public string remark = "test";
	public int stars = 3;
	public List<QuestionData> questions = new List<QuestionData>();
}
