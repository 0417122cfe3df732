/*
 * Tests the cake scene, entered from the menu by the constructor. For each of two customers, all
 * eight order steps are built in turn by clicking the item the order shows, which must then appear
 * on the cake, and billing loads after the second customer. The other test clicks the wrong one of
 * cake1 and cake2 and checks that the step does not advance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CakeTests : Play
{
	static readonly string[] orders = { "OrderCake", "OrderIcing", "OrderSprinkles", "OrderText", "OrderBox", "OrderRibbon", "OrderBow", "OrderCard" };
	static readonly string[] cake = { "CakeSprite", "IcingSprite", "SprinklesSprite", "TextSprite", "BoxSprite", "RibbonSprite", "BowSprite", "CardSprite" };

	public CakeTests() { Do("wait 3.1", "click Cake", "wait 3.5"); }

	[Fact]
	public void EachCustomersOrderIsBuiltStepByStepThenBillingLoads()
	{
		for (int customer = 0; customer < 2; customer++)
		{
			Assert.True(Find("Order").activeSelf);
			for (int step = 0; step < orders.Length; step++)
			{
				// The order sprite's name is also the name of the object to click, so the test
				// follows whichever item the order happens to show.
				string item = SpriteOf(orders[step]);
				Assert.True(Find(item).activeInHierarchy);
				Assert.Contains("\u266a particlesClip", Do("click " + item, "wait 1.5"));
				Assert.Equal(item, SpriteOf(cake[step]));
				if (step + 1 < orders.Length) Assert.True(Find(orders[step + 1]).activeSelf);
			}
			Assert.Equal("givetocustomercake", Playing("CakeSprite"));
			Assert.Contains("\u266a thankyou", Do("wait 1"));
			Assert.False(Find("Order").activeSelf);
			Assert.EndsWith("\u266a putItemIn", Do("wait 2", "click cake1").Trim());
			Do("wait 4.5");
		}
		Assert.EndsWith("\u266a endGameClip\nscene billing", Output.Trim());
	}

	[Fact]
	public void AWrongItemPlaysPutItemInAndTheStepStays()
	{
		string right = SpriteOf("OrderCake");
		string wrong = right == "cake1" ? "cake2" : "cake1";
		Assert.Equal("\u266a putItemIn", Do("click " + wrong, "wait 1.5").Trim());
		Assert.False(Find("OrderIcing").activeSelf);
		Assert.False(Find("icing1").activeInHierarchy);
		Assert.Contains("\u266a particlesClip", Do("click " + right, "wait 1.5"));
		Assert.True(Find("icing1").activeInHierarchy);
	}
}
