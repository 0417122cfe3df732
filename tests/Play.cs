// Test helper: starts the host example afresh, gives it a player's typed commands and keeps what the
// game prints.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play()
	{
		Console.SetOut(output);
		Program.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.DoesNotContain("Exception", Output);
		Assert.DoesNotContain("has no receiver", Output);
	}

	/// <summary>All that the game has printed so far.</summary>
	protected string Output { get { return output.ToString(); } }

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected string Do(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands) Program.Command(command);
		return output.ToString().Substring(from);
	}

	/// <summary>Loads a scene as the game does, at the end of a frame, and lets it start.</summary>
	protected void Load(string scene)
	{
		Application.LoadLevel(scene);
		Do("wait 0.07");
	}

	/// <summary>The object of that name, an active one first.</summary>
	protected static GameObject Find(string name)
	{
		return Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).First();
	}

	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

	protected static string SpriteOf(string name) { return Get<UISprite>(name).spriteName; }

	protected static string Playing(string name) { return Get<Animation>(name).playing; }

	/// <summary>The names of the active objects that start so.</summary>
	protected static string[] Active(string prefix)
	{
		return Engine.Objects.Where(o => o.activeInHierarchy && o.name.StartsWith(prefix)).Select(o => o.name).ToArray();
	}

	/// <summary>Drags each copy on the trolley onto its own holder, where it becomes the holder's item.</summary>
	protected void Restock(string sound)
	{
		string[] copies = Active("Item").Where(n => n.EndsWith("(Clone)")).ToArray();
		Assert.Equal(3, copies.Length);
		foreach (string copy in copies)
		{
			string holder = "Holder" + copy.Substring(4, copy.Length - 11);
			Assert.Contains(sound, Do("drag " + copy + " " + holder, "wait 0.5"));
			Assert.Same(Find(copy), Get<ItemHolder>(holder).normal);
		}
	}

	/// <summary>Buys a shelf item of each listed kind: each ticks its entry and takes the next basket.</summary>
	protected void BuyList()
	{
		Transform grid = Find("Grid").transform;
		Assert.Equal(5, grid.childCount);
		for (int i = 0; i < grid.childCount; i++)
		{
			string type = grid.GetChild(i).GetComponent<UISprite>().spriteName;
			GameObject item = ShelfItem(type);
			Do("drag " + item.name + " PurchaseTrolley", "wait 0.5");
			Assert.True(Find("Tick" + type).activeSelf);
			Assert.Same(Find("Basket" + (i + 1)).transform, item.transform.parent);
		}
	}

	/// <summary>A copy on the trolley let go on a holder of another kind goes back to its slot with the invalid sound.</summary>
	protected void DropOnAnotherKindsHolder()
	{
		string copy = Active("Item").First(n => n.EndsWith("(Clone)"));
		ItemType kind = Get<ItemHolder>("Holder" + copy.Substring(4, copy.Length - 11)).itemType;
		ItemHolder other = Engine.Objects.Select(o => o.GetComponent<ItemHolder>()).First(h => h != null && h.itemType != kind);
		GameObject slot = Find(copy).transform.parent.gameObject;
		Assert.Contains("\u266a Invalid", Do("drag " + copy + " " + other.name, "wait 0.5"));
		Assert.True(Distance(Find(copy), slot) < 0.01f);
		Assert.NotSame(Find(copy), other.normal);
	}

	/// <summary>Once the first entry's kind is bought, another of that kind goes back to the shelf with the invalid sound.</summary>
	protected void BuyAKindTwice()
	{
		string type = Find("Grid").transform.GetChild(0).GetComponent<UISprite>().spriteName;
		Do("drag " + ShelfItem(type).name + " PurchaseTrolley", "wait 0.5");
		GameObject unlisted = ShelfItem(type);
		Assert.Contains("\u266a Invalid", Do("drag " + unlisted.name + " PurchaseTrolley", "wait 0.5"));
		Assert.True(Distance(unlisted, unlisted.transform.parent.gameObject) < 0.01f);
		Assert.Equal(0, Find("Basket2").transform.childCount);
	}

	/// <summary>An item of that kind that can be dragged from the shelf.</summary>
	protected static GameObject ShelfItem(string type)
	{
		return Engine.Objects.First(o => o.activeInHierarchy && o.name.StartsWith("Item") && o.GetComponent<UISprite>().spriteName == type
			&& o.GetComponent<BoxCollider>().enabled && o.transform.parent.name.StartsWith("Holder"));
	}

	protected static float Distance(GameObject a, GameObject b)
	{
		Vector3 d = a.transform.position - b.transform.position;
		return (float)Math.Sqrt(d.x * d.x + d.y * d.y);
	}
}
