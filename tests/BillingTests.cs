/*
 * Tests the billing scene, which the constructor reaches by waiting out the menu's first 3.1 s and
 * clicking Billing, so each test starts with three packets listed and three notes unpaid. One test
 * scans every packet into the bag, pays each note on its own slot and expects the return to the
 * menu. The other checks that a packet let go short of the scanner, or a note on another slot,
 * goes back and changes no count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BillingTests : Play
{
	public BillingTests() { Do("wait 3.1", "click Billing", "wait 0.1"); }

	[Fact]
	public void PacketsAreScannedIntoTheBagThenNotesPaidThenTheMenuLoads()
	{
		for (int i = 1; i <= 3; i++)
		{
			Assert.False(Find("Hand2").activeSelf);
			string scanned = Do("drag Packet" + i + " Bag", "wait 1");
			Assert.Contains("\u266a beepClip", scanned);
			Assert.Contains("\u266a particlesClip", scanned);
			Assert.True(Distance(Find("Packet" + i), Find("Bag")) < 0.01f);
			// The list loses one packet per scan, leaving 2, then 1, then 0.
			Assert.Equal(3 - i, BillingManager.instance.packetsList.Count);
		}
		Assert.True(Find("Hand2").activeSelf);
		foreach (string note in new[] { "TEN", "FIVE", "TWENTY" })
			Assert.Contains("\u266a onReachClip", Do("drag Note" + note + " Slot" + note, "wait 0.5"));
		Do("wait 2");
		Assert.Contains("\u266a endGameClip\nscene selection", Output);
		Assert.Equal(LevelLoaderConstants.BILLING, Playing("Menu"));
	}

	[Fact]
	public void APacketLetGoBeforeTheScannerOrANoteOnAnotherSlotGoesBack()
	{
		Vector3 pile = Find("Packet2").transform.position;
		string moved = Do("drag Packet2 -", "wait 0.5");
		Assert.Contains("\u266a Invalid", moved);
		Assert.DoesNotContain("beepClip", moved);
		Assert.True(Get<BoxCollider>("Packet2").enabled);
		Assert.Equal(pile.x, Find("Packet2").transform.position.x, 3);
		Assert.Equal(1f, Find("Packet2").transform.localScale.x, 3);
		Assert.Equal(3, BillingManager.instance.packetsList.Count);

		Vector3 start = Find("NoteTEN").transform.position;
		Assert.Contains("\u266a Invalid", Do("drag NoteTEN SlotFIVE", "wait 0.5"));
		Assert.Equal(start.x, Find("NoteTEN").transform.position.x, 3);
		Assert.Equal(3, BillingManager.instance.currencyLeft);
		Assert.Contains("\u266a onReachClip", Do("drag NoteTEN SlotTEN", "wait 0.5"));
	}
}
