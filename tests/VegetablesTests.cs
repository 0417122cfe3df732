/*
 * Drives the vegetables round with timed script steps (waits, clicks, drags, key presses) and
 * checks positions, counts and the sound lines that Do returns. Each test starts in the Vegetables
 * scene through the constructor. The tests trash every rotten item before restocking or scrolling,
 * because the later steps rely on that.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VegetablesTests : Play
{
	public VegetablesTests() { Do("wait 3.1", "click Vegetables", "wait 0.1"); }

	/// <summary>Trashes every rotten item; after the last the bin leaves and the trolley brings fresh copies of them.</summary>
	void TrashAll()
	{
		// Active is read once, so the loop drags a fixed snapshot of the rotten names.
		foreach (string rotten in Active("Rotten"))
			Assert.Contains("\u266a trashSound", Do("drag " + rotten + " TrashBox", "wait 1.5"));
		Do("wait 1.6");
	}

	[Fact]
	public void RoundTrashesRestocksAndBuysTheListThenLoadsWeight()
	{
		Vector3 away = Find("TrashBox").transform.position;
		// The bin stays at its starting position through this wait and has moved after the next
		// 0.8 seconds.
		Do("wait 1.8");
		Assert.Equal(away, Find("TrashBox").transform.position);
		string[] rotten = Active("Rotten");
		Assert.Equal(3, rotten.Length);
		Do("wait 0.8");
		Assert.NotEqual(away, Find("TrashBox").transform.position);
		TrashAll();
		Assert.Empty(Active("Rotten"));
		Assert.Equal(away, Find("TrashBox").transform.position);
		// Substring(6) drops "Rotten", so "Rotten3" becomes "Item3(Clone)"; each trashed item must
		// have exactly one clone.
		Assert.Equal(rotten.Select(r => "Item" + r.Substring(6) + "(Clone)").OrderBy(n => n), Active("Item").Where(n => n.EndsWith("(Clone)")).OrderBy(n => n));
		Assert.Equal(0, Find("Grid").transform.childCount);
		Restock("\u266a starsClip");
		Do("wait 1");
		Assert.True(Find("Arrows").activeSelf);
		BuyList();
		// Output is joined with the last wait's text so the final sounds and the switch to the
		// weight scene are checked in order.
		Assert.EndsWith("\u266a endGameClip\n\u266a thankYouClip\nscene weight", (Output + Do("wait 4.5")).Trim());
	}

	[Fact]
	public void WrongMovesGoBackWithTheInvalidSound()
	{
		Do("wait 2.6");
		string rotten = Active("Rotten")[0];
		Assert.Contains("\u266a Invalid", Do("drag " + rotten + " -", "wait 0.5"));
		// A rejected drop must snap back within 0.01 of the holder with the same number.
		Assert.True(Distance(Find(rotten), Find("Holder" + rotten.Substring(6))) < 0.01f);
		Assert.Equal(3, GameManagerVegetables.instance.numberOfRotten);
		TrashAll();

		DropOnAnotherKindsHolder();
		Assert.Equal(3, GameManagerVegetables.instance.numberOfFresh);
		Restock("\u266a starsClip");
		Do("wait 1");
		BuyAKindTwice();
		Assert.Equal(4, GameManagerVegetables.instance.itemToPurchaseList.Count);
	}

	[Fact]
	public void ArrowsScrollTheShelfWhileHeldWithinItsBounds()
	{
		Do("wait 2.6");
		TrashAll();
		Restock("\u266a starsClip");
		Do("wait 1");
		Transform shelf = Find("Shelf").transform;
		float start = shelf.localPosition.x;
		Do("press ArrowRight", "wait 0.5");
		float right = shelf.localPosition.x;
		Assert.True(right < start - 100);
		Do("release ArrowRight", "wait 0.5");
		Assert.Equal(right, shelf.localPosition.x);
		Do("press ArrowLeft", "wait 0.5");
		Assert.True(shelf.localPosition.x > right + 100);
		Do("wait 3", "release ArrowLeft", "wait 0.1");
		// Holding an arrow for 3 seconds runs the shelf to its limit, and it stops there, checked
		// to 3 decimals.
		Assert.Equal(-67.62f, shelf.localPosition.x, 3);
		Do("press ArrowRight", "wait 3", "release ArrowRight", "wait 0.1");
		Assert.Equal(-555f, shelf.localPosition.x, 3);
	}
}
