/*
 * Tests the toys and beauty shops. RestockAndList enters a shop, checks that the copies on the
 * trolley match the missing items, drags each copy back to its holder and watches the list fill.
 * BuyAndPay then buys every listed item and expects the end and thank-you clips before billing.
 * The third test drops a copy on the wrong holder and buys one kind twice.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopsTests : Play
{
	/// <summary>2 s in, the supplies trolley brings copies of the missing items; once they are back, the list shows its entries one by one.</summary>
	void RestockAndList(string shop, string sparkles)
	{
		Do("wait 3.1", "click " + shop, "wait 0.1", "wait 1.8");
		Assert.DoesNotContain(Active("Item"), n => n.EndsWith("(Clone)"));
		Do("wait 0.8");
		// A missing object's name after its first seven characters names its copy, so MissingX is
		// expected as ItemX(Clone).
		Assert.Equal(Active("Missing").Select(m => "Item" + m.Substring(7) + "(Clone)").OrderBy(n => n),
			Active("Item").Where(n => n.EndsWith("(Clone)")).OrderBy(n => n));
		Restock(sparkles);
		Transform grid = Find("Grid").transform;
		int[] shown = Enumerable.Range(0, 30).Select(i =>
		{
			Do("wait 0.1");
			return Enumerable.Range(0, grid.childCount).Count(c => grid.GetChild(c).GetComponent<UISprite>().enabled);
		}).ToArray();
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, shown.Distinct());
	}

	void BuyAndPay()
	{
		BuyList();
		Assert.EndsWith("\u266a endGameClip\n\u266a thankYouClip\nscene billing", (Output + Do("wait 4.5")).Trim());
	}

	[Fact]
	public void ToysRoundRestocksAndBuysTheListThenLoadsBilling()
	{
		RestockAndList("Toys", "\u266a sparkelsClip");
		BuyAndPay();
	}

	[Fact]
	public void BeautyRoundRestocksAndBuysTheListThenLoadsBilling()
	{
		RestockAndList("Beauty", "\u266a particlesSound");
		BuyAndPay();
	}

	[Fact]
	public void WrongDropsGoBackWithTheInvalidSound()
	{
		Do("wait 3.1", "click Toys", "wait 3");
		DropOnAnotherKindsHolder();
		Assert.Equal(3, GameManagerToys.instance.numberOfMissing);
		Restock("\u266a sparkelsClip");
		Do("wait 3");
		BuyAKindTwice();
		Assert.Equal(4, GameManagerToys.instance.itemToPurchaseList.Count);
		Assert.DoesNotContain("scene billing", Do("wait 5"));
	}
}
