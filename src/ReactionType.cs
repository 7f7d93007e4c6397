/// <summary>
/// Kinds of reaction: one per each of four players, an exclamation, a question, or help.
/// </summary>
public enum ReactionType
{
	Player1,
	Player2,
	Player3,
	Player4,
	Exclamation,
	Question,
	Help
}
