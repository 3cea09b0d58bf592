/// <summary>
/// The twelve languages of GameTextSet, in its order.
/// </summary>
public enum GameLanguage
{
	English,
	Korean,
	ChineseSimplified,
	ChineseTraditional,
	Japanese,
	French,
	German,
	Spanish,
	Portugues,
	Italian,
	Russian,
	Arabic
}
