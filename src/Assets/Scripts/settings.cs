// The options chosen in the mode scenes.
public static class settings {
	public static bool s_bEasyMode = true;		// klondike: one card turned from the stock, else three
	public static int s_iDifficultyMode = 0;	// spider: 0 one suit, 1 two suits, 2 four suits
}
