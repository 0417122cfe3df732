/// <summary>
/// PlayerPrefs keys and scene names. The menu plays LASTLEVELLOADED's value as an animation clip, so
/// each game's value is also the name of its return clip.
/// </summary>
public static class LevelLoaderConstants
{
	public const string LASTLEVELLOADED = "lastlevelloaded";
	public const string LEVELTOLOAD = "leveltoload";
	public const string RATE = "rate";
	public const string NON = "non";

	public const string SELECTION = "selection";
	public const string LOADING = "loading";
	public const string VEGITABLES = "vegetables";
	public const string BEAUTY = "beauty";
	public const string TOYS = "toys";
	public const string TOYSPRIZES = "toysprizes";
	public const string CAKE = "cake";
	public const string ICECREAM = "icecream";
	public const string COFFEE = "coffee";
	public const string MERCHANDISE = "merchandise";
	public const string WEIGHT = "weight";
	public const string BILLING = "billing";
}
