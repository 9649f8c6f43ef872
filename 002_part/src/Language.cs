using System.Collections.Generic;

/// <summary>
/// The game's texts, in English, by key.
/// </summary>
public static class Language
{
	private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
	{
		{ "GAME_TITLE", "Lane Racer" },
		{ "RATEUS_MESSAGE", "Enjoying the game? Please take a moment to rate it." },
		{ "CONNECTING", "Connecting" },
		{ "SEARCHING_FOR_OPPONENT", "Searching for opponent" },
		{ "WAITING_FOR_OPPONENT", "Waiting for opponent" },
		{ "OPPONENT", "Opponent" },
		{ "QUIT", "Quit" },
		{ "YOU_WON", "You won" },
		{ "YOU_LOSE", "You lose" },
		{ "OPPONENT_CRASHED", "Opponent crashed" },
		{ "OPPONENT_CONNECTION_LOST", "Opponent connection lost" },
		{ "YOU_LOST_CONNECTION", "You lost connection" },
		{ "CASH_WON", "Cash won" },
		{ "TRY_AGAIN", "Try again" },
	};

	/// <summary>
	/// A key with no text gives the key itself.
	/// </summary>
	public static string Get(string key)
	{
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
