// One answered question of an attempt, saved as JSON
public class QuestionData
{
	public string questionID;
	public int result;
	public int time;
}
