/*
 * Tests the coffee scene, entered from the menu by the constructor. For each of two customers the
 * machine is clicked, the cup fills and is capped, the ordered donut is clicked and then Give, and
 * the Latte fill returns to zero before the next customer, with billing loading after the second.
 * The other test checks that a wrong donut, an early Give or a second donut each print only the
 * invalid sound.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoffeeTests : Play
{
	public CoffeeTests() { Do("wait 3.1", "click Coffee", "wait 3.6"); }

	/// <summary>
	/// Keeps what follows the sprite name's fifth character, so an order sprite ending in 2 gives
	/// Donut2, the object to click.
	/// </summary>
	static string Ordered() { return "Donut" + SpriteOf("DonutOrder").Substring(5); }

	[Fact]
	public void EachCustomerGetsCoffeeAndTheOrderedDonutThenBillingLoads()
	{
		for (int customer = 0; customer < 2; customer++)
		{
			Assert.True(Find("OrderHolder").activeSelf);
			Do("click CoffeeMachine", "wait 3");
			Assert.True(Find("Dripping").activeSelf);
			Assert.Contains("\u266a coffeeCapSoun", Do("wait 3.5"));
			Assert.Equal(1f, Get<UISprite>("Latte").fillAmount);
			Assert.True(Find("ReadyMug").activeSelf && Find("Cap").activeSelf);
			Assert.False(Find("Hand2").activeSelf);
			string donut = SpriteOf("DonutOrder");
			Do("click " + Ordered(), "wait 1.1");
			Assert.Equal(donut, SpriteOf("Donut"));
			Assert.Contains(Active("Particles(Clone)"), p => Find(p).transform.parent.name == "Donut");
			Assert.True(Find("Hand2").activeSelf);
			Assert.Contains("\u266a orderGiveSound", Do("click Give", "wait 1.1"));
			Assert.False(Find("OrderHolder").activeSelf);
			Do("wait 1.5");
			Assert.Equal(0f, Get<UISprite>("Latte").fillAmount);
			Do("wait 3.1");
		}
		Assert.EndsWith("\u266a endGameClip\nscene billing", Output.Trim());
	}

	[Fact]
	public void AWrongOrSecondDonutOrAnEarlyGivePlaysTheInvalidSound()
	{
		string wrong = new[] { "Donut1", "Donut2" }.First(d => d != Ordered());
		Assert.Equal("\u266a Invalid", Do("click " + wrong).Trim());
		Assert.False(Find("Donut").activeSelf);
		Do("click " + Ordered(), "wait 1.1");
		Assert.Equal("\u266a Invalid", Do("click Give").Trim());
		Assert.Equal("\u266a Invalid", Do("click " + Ordered()).Trim());
		Assert.False(Find("Hand2").activeSelf);
		Assert.True(Find("OrderHolder").activeSelf);
	}
}
