/// <summary>
/// The kinds of goods the shops stock.
/// </summary>
public enum ItemType
{
	Tomato, Carrot, Potato, Onion, Cabbage,
	Teddy, Ball, Car, Doll, Robot,
	Lipstick, Perfume, NailPolish, Comb, Cream
}
