// Key of a question-only or solution image: level, question and row, equal by value
public struct QImageTriple {
	public int level, question, row;

	public QImageTriple (int level, int question, int row) {
		this.level = level;
		this.question = question;
		this.row = row;
	}
}
