// Key of a question image: level and question, equal by value
public record struct QImageTuple(int level, int question);
