/// <summary>
/// The notes that Octave recites; RecitalCombat keys C to F to the note buttons, and G closes the
/// selection wheel's cycle.
/// </summary>
public enum Node {
	C,
	D,
	E,
	F,
	G
}
