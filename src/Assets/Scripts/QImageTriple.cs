// Key of a question-only or solution image: level, question and row, equal by value
public record struct QImageTriple(int level, int question, int row);
