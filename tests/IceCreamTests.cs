/*
 * Tests the ice cream scene, entered from the menu by the constructor. Each of two customers is
 * served a holder, scoop, topping and cherry in that order, all read off the order sprites, and
 * after the second the end scene loads with the selection scene stored as the level to load. The
 * other test tries steps out of turn and a wrong flavour, checking the stack of steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class IceCreamTests : Play
{
	public IceCreamTests() { Do("wait 3.1", "click IceCream", "wait 2.7"); }

	static string Holder() { return SpriteOf("BaseOrder") == "cone_big" ? "Cone" : "Cup"; }

	static string Topping()
	{
		switch (SpriteOf("ExtraOrder"))
		{
			// Maps the topping the order shows to the name of its button's object; any sprite not
			// listed is taken to be Berry.
			case "sprinkle1": return "Sprinkels";
			case "sprinkle2": return "Bunties";
			case "chocolate": return "Chocolate";
			default: return "Berry";
		}
	}

	[Fact]
	public void EachCustomerGetsHolderScoopToppingAndCherryThenEndLoads()
	{
		for (int customer = 0; customer < 2; customer++)
		{
			Assert.True(Find("OrderHolder").activeSelf);
			string holder = Holder(), scoop = SpriteOf("ScoopOrder"), topping = Topping();
			Do("drag " + holder + "Button Stand");
			Assert.True(Find(holder).activeSelf);
			Do("drag ScoopButton " + scoop);
			Assert.True(Find("Scoop").activeSelf);
			Assert.Equal(scoop, SpriteOf("Scoop"));
			Do("click " + topping + "Button");
			Assert.True(Find(topping).activeSelf);
			// Berry is both a topping and the last step, so only another topping needs the extra
			// click after it.
			if (topping != "Berry") Do("wait 1.1", "click BerryButton");
			Assert.True(Find("Berry").activeSelf);
			Assert.Equal("icecreamdone", Playing("IceCream"));
			Assert.Contains("\u266a thankyou", Do("wait 1.1"));
			Assert.False(Find(holder).activeSelf);
			Do("wait 4.6");
		}
		Assert.EndsWith("\u266a endGameClip\nscene end", Output.Trim());
		Assert.Equal(LevelLoaderConstants.SELECTION, PlayerPrefs.GetString(LevelLoaderConstants.LEVELTOLOAD));
	}

	[Fact]
	public void StepsOutOfTurnAndWrongFlavoursChangeNothing()
	{
		string holder = Holder(), other = holder == "Cone" ? "Cup" : "Cone";
		string wrongFlavour = new[] { "vanillascoop", "chocolatescoop" }.First(f => f != SpriteOf("ScoopOrder"));
		int steps = IceCreamManager.Instance.IcecreamStack.Count;
		foreach (string wrong in new[] { "click " + Topping() + "Button", "drag ScoopButton " + SpriteOf("ScoopOrder"),
			"drag " + other + "Button Stand", "drag " + holder + "Button -" })
		{
			Assert.Equal(new[] { "\u266a Invalid" }, Do(wrong, "wait 1.1").Split('\n').Where(l => l.StartsWith("\u266a")));
			Assert.Equal(steps, IceCreamManager.Instance.IcecreamStack.Count);
		}
		Do("drag " + holder + "Button Stand");
		Assert.Contains("\u266a Invalid", Do("drag ScoopButton " + wrongFlavour));
		Assert.False(Find("Scoop").activeSelf);
		// Placing the holder takes one entry off the stack, while the wrong flavour takes none.
		Assert.Equal(steps - 1, IceCreamManager.Instance.IcecreamStack.Count);
		Assert.False(Find(other).activeSelf);
	}
}
