// Key of a question image: level and question, equal by value
public struct QImageTuple {
	public int level, question;

	public QImageTuple (int level, int question) {
		this.level = level;
		this.question = question;
	}
}
