/// <summary>
/// The commands of a dialog script: the first three characters of each line.
/// KEY (an answer of ASK) and LNE (a JMP target) are read by other commands.
/// </summary>
public enum Commands {
	SAY,
	AUD,
	ASK,
	KEY,
	HAS,
	SET,
	JMP,
	LNE,
	CMD,
	CRT,
	RND,
	BYE
}
