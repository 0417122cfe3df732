// The host example's scenes: Unity's scene files are not part of this project, so each scene is built
// here in code, wired as its scripts expect, with placeholder art (sprite names only), named sound
// clips and animation clips with the events the scripts wait for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Program gives Build to the engine as its scene builder. Each scene method creates objects, adds
/// the game's scripts and fills their public fields the way those scripts read them.
/// </summary>
public static class Scenes
{
	/// <summary>What a click on each object runs (Unity's On Click).</summary>
	public static Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action>();
	/// <summary>
	/// This is the inactive holder made by Common, which every scene builder calls first.
	/// Particles, ListEntries and Draggable templates are placed under it so they stay out of play
	/// until they are copied.
	/// </summary>
	static GameObject prefabs;

	public static void Build(string name)
	{
		// Clicks are cleared on every load so the map never keeps objects from the previous scene;
		// a name that no case matches builds nothing.
		clicks.Clear();
		switch (name)
		{
			case LevelLoaderConstants.SELECTION: Menu(); break;
			// The loading scene holds only the shared objects and LevelLoader, which loads the
			// level whose name is stored in PlayerPrefs.
			case LevelLoaderConstants.LOADING: Common(); Obj("Loading").AddComponent<LevelLoader>(); break;
			case LevelLoaderConstants.VEGITABLES: Vegetables(); break;
			case LevelLoaderConstants.TOYS: Toys(); break;
			case LevelLoaderConstants.BEAUTY: Beauty(); break;
			case LevelLoaderConstants.CAKE: Cake(); break;
			case LevelLoaderConstants.ICECREAM: IceCream(); break;
			case LevelLoaderConstants.COFFEE: Coffee(); break;
			case LevelLoaderConstants.BILLING: Billing(); break;
		}
	}

	// ---- helpers ----

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so x and y are relative to the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		// Active state is set last; an object that starts inactive is still fully built.
		go.SetActive(active);
		return go;
	}

	static UISprite Sprite(string name, GameObject parent, float x, float y, string sprite, bool active = true)
	{
		UISprite s = Obj(name, parent, x, y, active).AddComponent<UISprite>();
		s.spriteName = sprite;
		return s;
	}

	static BoxCollider Box(GameObject go, float size = 80)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// The collider is a square of size by size, 80 by default, with zero depth.
		box.size = new Vector3(size, size, 0);
		return box;
	}

	/// <summary>
	/// The button's sprite takes the button's name. onClick may be null, as Items passes, and is
	/// replaced there once the script exists.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, Action onClick, bool active = true)
	{
		GameObject go = Sprite(name, parent, x, y, name, active).gameObject;
		Box(go);
		clicks[go] = onClick;
		return go;
	}

	/// <summary>Clips of one second; the first is the default one. With an event, it runs as each clip ends.</summary>
	static Animation Anim(GameObject go, string endEvent, params string[] clipNames)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string clipName in clipNames)
		{
			AnimationClip clip = new AnimationClip { name = clipName, length = 1f };
			// The event sits at time 1, the end of each one-second clip, and calls endEvent by
			// name on the object.
			if (endEvent != null) clip.AddEvent(new AnimationEvent { time = 1f, functionName = endEvent });
			animation.AddClip(clip, clipName);
		}
		return animation;
	}

	/// <summary>A tween that waits for its cue, from where the object stands to (x, y).</summary>
	static TweenPosition Slide(GameObject go, float x, float y)
	{
		TweenPosition tween = go.AddComponent<TweenPosition>();
		// The tween starts from wherever the object stands when Slide is called, runs for 0.5 s,
		// and stays disabled until a script plays it.
		tween.from = go.transform.localPosition;
		tween.to = new Vector3(x, y, 0);
		tween.duration = 0.5f;
		tween.enabled = false;
		return tween;
	}

	static TweenScale Scaler(GameObject go)
	{
		TweenScale tween = go.AddComponent<TweenScale>();
		// Only a disabled TweenScale is added; the scripts set from, to and duration themselves
		// before playing it.
		tween.enabled = false;
		return tween;
	}

	/// <summary>A named clip for every AudioClip field of the script, two for an array.</summary>
	static T Sounds<T>(T script) where T : MonoBehaviour
	{
		// Public fields of T are filled by type: an AudioClip field named beepClip gets a clip
		// named "beepClip", and an AudioClip[] field named x gets "x1" and "x2".
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, Clip(f.Name));
			else if (f.FieldType == typeof(AudioClip[])) f.SetValue(script, new[] { Clip(f.Name + "1"), Clip(f.Name + "2") });
		return script;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name, length = 1f }; }

	/// <summary>Every scene's AudioManager, ScreenBlocker and InvalidMovement, and an inactive holder for prefabs.</summary>
	static void Common()
	{
		Obj("AudioManager").AddComponent<AudioManager>();
		GameObject blocker = Obj("ScreenBlocker");
		// The blocker's collider covers 2000 by 2000 and starts disabled; Program reports
		// "blocked" whenever it is enabled.
		Box(blocker, 2000).enabled = false;
		blocker.AddComponent<ScreenBlocker>();
		Obj("InvalidMovement").AddComponent<InvalidMovement>().invalidClip = Clip("Invalid");
		prefabs = Obj("Prefabs", null, 0, 0, false);
	}

	static GameObject Particles()
	{
		// The template is inactive because its parent is; the scripts copy it with
		// NGUITools.AddChild, as NewBeautyDragScript does.
		GameObject go = Obj("Particles", prefabs);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<Renderer>().sharedMaterial = new Material();
		go.AddComponent<SetRenderQueue>();
		return go;
	}

	/// <summary>The customer walking from startPos to stopPost and on to endPos, with the sprite at child index.</summary>
	static GameObject Customer(GameObject parent, out Transform start, out Transform stop, out Transform end, int spriteChild = 0)
	{
		// The customer starts at x -800, stops at 0 and leaves toward 800.
		start = Obj("CustomerStart", parent, -800, 0).transform;
		stop = Obj("CustomerStop", parent, 0, 0).transform;
		end = Obj("CustomerEnd", parent, 800, 0).transform;
		GameObject customer = Obj("Customer", parent, -800, 0);
		// With spriteChild 1, Body becomes child 0 and the "Child" sprite becomes child 1. Cake
		// and Coffee use 0 and read the TweenPosition of GetChild(0).
		if (spriteChild == 1) Sprite("Body", customer, 0, 0, "body");
		Sprite("Child", customer, 0, 0, "1").gameObject.AddComponent<TweenPosition>().enabled = false;
		return customer;
	}

	// ---- the scenes ----

	static void Menu()
	{
		Common();
		GameObject menu = Obj("Menu");
		// The menu clip names are the scene constants, so the value stored under LASTLEVELLOADED
		// can be played directly as the return clip.
		Anim(menu, null, "Welcome", LevelLoaderConstants.VEGITABLES, LevelLoaderConstants.BEAUTY, LevelLoaderConstants.TOYS,
			LevelLoaderConstants.TOYSPRIZES, LevelLoaderConstants.CAKE, LevelLoaderConstants.ICECREAM, LevelLoaderConstants.COFFEE,
			LevelLoaderConstants.MERCHANDISE, LevelLoaderConstants.WEIGHT, LevelLoaderConstants.BILLING);
		SceneSelectionManager manager = menu.AddComponent<SceneSelectionManager>();
		manager.characters = new GameObject[3];
		for (int i = 1; i <= 3; i++)
		{
			// The characters start inactive at x -200, 0 and 200, and each one's eyes carry
			// EyesScript.
			GameObject character = Obj("Character" + i, menu, i * 200 - 400, -100, false);
			Anim(character, null, "character" + i + "In", "character" + i + "Stay");
			Sprite("Eyes" + i, character, 0, 50, "eyes").gameObject.AddComponent<EyesScript>();
			manager.characters[i - 1] = character;
		}
		manager.toys = Sprite("WonToy", menu, 300, 200, null);
		Obj("UIManager").AddComponent<UIManager>().ratePanel = Obj("RatePanel", null, 0, 0, false);
		Obj("BackPlugin").AddComponent<StartAppBackPlugin>();
		Action[] plays = { manager.playFuitsAndVegsScene, manager.playBeautyScene, manager.playToy, manager.playToyPrizes, manager.playCake,
			manager.playIceCream, manager.playCoffee, manager.playMercchandise, manager.playWeight, manager.playBilling };
		string[] names = { "Vegetables", "Beauty", "Toys", "ToyPrizes", "Cake", "IceCream", "Coffee", "Merchandise", "Weight", "Billing" };
		// The ten buttons are paired with plays by index and placed from x -450 to 450 in steps of
		// 100.
		for (int i = 0; i < plays.Length; i++) Button(names[i], menu, i * 100 - 450, -300, plays[i]);
	}

	/// <summary>The shelf scrolls under a root scaled 1/360, as under NGUI's UIRoot.</summary>
	static void Vegetables()
	{
		Common();
		GameObject root = Obj("UI Root");
		root.AddComponent<UIRoot>();
		// A scale of 1/360 on the root makes children's world positions 1/360 of their local
		// values.
		root.transform.localScale = Vector3.one / 360f;
		GameManagerVegetables manager = Sounds(Obj("GameManager", root).AddComponent<GameManagerVegetables>());
		manager.numberOfRotten = 3;
		manager.parentToMove = Obj("Shelf", root, -300, 100);
		// Vegetables has 24 holders in two rows, using rotten marks; the drag script gets each
		// holder's type.
		manager.itemHolders = Shelf<FreshDragScript>(manager.parentToMove, 24, ItemType.Tomato, true, (drag, type) => drag.itemType = type);
		manager.TrashBox = Obj("TrashBox", root, 900, -250);
		// The "Trash" tag marks the bin as a drop target for rotten items.
		manager.TrashBox.tag = "Trash";
		Box(manager.TrashBox, 150);
		// The bin waits at x 900 and slides to 450 when played.
		manager.trashBinTween = Slide(manager.TrashBox, 450, -250);
		manager.trashTinAnimation = Anim(Obj("Lid", manager.TrashBox, 0, 80), null, "TrashTinAnimation");
		manager.trollyObj = Obj("Trolley", root, 1200, -250);
		Slide(manager.trollyObj, 0, -250);
		manager.trollyPositions = Slots("TrolleySlot", manager.trollyObj, 3);
		manager.purchaseTrolly = PurchaseTrolley(root);
		manager.itemList = ListEntries(ItemType.Tomato, false);
		manager.grid = Grid(root);
		// The scroll arrows start hidden, each with its own collider and script.
		manager.arrows = Obj("Arrows", root, 0, 0, false);
		Box(Obj("ArrowLeft", manager.arrows, -600, 0)).gameObject.AddComponent<ArrowLeft>();
		Box(Obj("ArrowRight", manager.arrows, 600, 0)).gameObject.AddComponent<ArrowRight>();
		manager.particles = Particles();
	}

	static void Toys()
	{
		Common();
		GameManagerToys manager = Sounds(Obj("GameManager").AddComponent<GameManagerToys>());
		manager.numberOfMissing = 3;
		// Toys and Beauty have one row of 12 holders with "missing" marks instead of rotten ones.
		manager.itemHolders = Shelf<NewToysDragScript>(Obj("Shelf", null, -500, 100), 12, ItemType.Teddy, false, (drag, type) => drag.itemType = type);
		manager.suppliesTrolly = Obj("SuppliesTrolley", null, 1200, -250);
		Slide(manager.suppliesTrolly, 0, -250);
		manager.trollyPositions = Slots("TrolleySlot", manager.suppliesTrolly, 3);
		manager.purchaseTrolly = PurchaseTrolley(null);
		manager.itemList = ListEntries(ItemType.Teddy, true);
		manager.grid = Grid(null);
		manager.particles = Particles();
	}

	static void Beauty()
	{
		Common();
		GameManagerBeauty manager = Sounds(Obj("GameManager").AddComponent<GameManagerBeauty>());
		manager.numberOfMissing = 3;
		manager.itemHolders = Shelf<NewBeautyDragScript>(Obj("Shelf", null, -500, 100), 12, ItemType.Lipstick, false, (drag, type) => drag.itemType = type);
		manager.suppliesTrolly = Obj("SuppliesTrolley", null, 1200, -250);
		Slide(manager.suppliesTrolly, 0, -250);
		manager.trollyPositions = Slots("TrolleySlot", manager.suppliesTrolly, 3);
		manager.purchaseTrolly = PurchaseTrolley(null);
		manager.itemList = ListEntries(ItemType.Lipstick, true);
		manager.grid = Grid(null);
		manager.particles = Particles();
	}

	/// <summary>Holders in rows of 12, five kinds in turn, each with its item and, in the same spot, the rotten or missing mark.</summary>
	static List<ItemHolder> Shelf<TDrag>(GameObject shelf, int count, ItemType first, bool rotten, Action<TDrag, ItemType> setType) where TDrag : UIDragDropItem, new()
	{
		List<ItemHolder> holders = new List<ItemHolder>();
		for (int i = 1; i <= count; i++)
		{
			// The holder sits at column (i-1)%12 and row (i-1)/12; for example, i=14 is at x 90, y
			// -150.
			GameObject go = Obj("Holder" + i, shelf, (i - 1) % 12 * 90, (i - 1) / 12 * -150);
			Box(go);
			ItemHolder holder = go.AddComponent<ItemHolder>();
			// The kinds cycle through five enum values starting at first; with Tomato, i=7 gives
			// Carrot. This needs each shop's five kinds to follow each other in ItemType.
			holder.itemType = first + (i - 1) % 5;
			// The holder field points at the slot's own object.
			holder.holder = go;
			holder.normal = Sprite("Item" + i, go, 0, 0, holder.itemType.ToString()).gameObject;
			Box(holder.normal);
			// setType writes itemType, because the generic method cannot see that field on TDrag.
			setType(holder.normal.AddComponent<TDrag>(), holder.itemType);
			Scaler(holder.normal);
			// The mark sits on the item's spot and gets a sprite name such as "rottenTomato" or
			// "missingTeddy".
			holder.rotten = Sprite((rotten ? "Rotten" : "Missing") + i, go, 0, 0, (rotten ? "rotten" : "missing") + holder.itemType).gameObject;
			if (rotten)
			{
				// Only rotten marks can be dragged; their IntoTheBin clip calls EndTrashAnimation
				// when it ends.
				Box(holder.rotten);
				holder.rotten.AddComponent<RottenDragScript>();
				Scaler(holder.rotten);
				Anim(holder.rotten, "EndTrashAnimation", "IntoTheBin");
			}
			holders.Add(holder);
		}
		return holders;
	}

	static Transform[] Slots(string name, GameObject parent, int count)
	{
		// Slots are spaced 60 apart starting at x -120: three slots sit at -120, -60 and 0, and
		// five reach 120.
		return Enumerable.Range(1, count).Select(i => Obj(name + i, parent, (i - 3) * 60, 0).transform).ToArray();
	}

	static GameObject PurchaseTrolley(GameObject parent)
	{
		GameObject go = Obj("PurchaseTrolley", parent, 1200, -250);
		// This tag is the one NewBeautyDragScript checks when a bought item is dropped.
		go.tag = "PurchaseTrolly";
		Box(go, 300);
		Slide(go, 450, -250);
		// The trolley has five basket slots; a bought item goes into the first empty one.
		go.AddComponent<PurchaseTrolly>().Positions = Slots("Basket", go, 5).Select(t => t.gameObject).ToArray();
		return go;
	}

	/// <summary>A list-entry prefab for each of the shop's five kinds; hidden ones show with their tween.</summary>
	static GameObject[] ListEntries(ItemType first, bool hidden)
	{
		// The five entries are templates under prefabs, one per consecutive kind from first, each
		// with an inactive tick.
		return Enumerable.Range(0, 5).Select(i =>
		{
			ItemType type = first + i;
			UISprite entry = Sprite("Entry" + type, prefabs, 0, 0, type.ToString());
			ItemToPurchase item = entry.gameObject.AddComponent<ItemToPurchase>();
			item.itemType = type;
			item.tick = Obj("Tick" + type, entry.gameObject, 0, 0, false);
			if (hidden)
			{
				// Hidden entries start with the sprite switched off and carry a TweenScale for
				// showing them.
				entry.enabled = false;
				Scaler(entry.gameObject);
			}
			return entry.gameObject;
		}).ToArray();
	}

	static UIGrid Grid(GameObject parent)
	{
		// The list panel starts off screen at y 700 and slides to 350 when played.
		GameObject panel = Obj("ListPanel", parent, 0, 700);
		Slide(panel, 0, 350);
		return Obj("Grid", panel).AddComponent<UIGrid>();
	}

	static void Cake()
	{
		Common();
		CakeMakerManager manager = Sounds(Obj("CakeMaker").AddComponent<CakeMakerManager>());
		manager.numberOfCustomers = 1;
		manager.MainCharacter = Customer(null, out manager.startPos, out manager.stopPost, out manager.endPos);
		// Child 0 is the "Child" sprite, because Customer was called with the default spriteChild.
		manager.childCharacter = manager.MainCharacter.transform.GetChild(0).GetComponent<TweenPosition>();
		GameObject cake = Obj("Cake", null, 0, -100);
		manager.CakeAnimation = Anim(cake, null, "cakebounce");
		manager.CakeSprite = Sprite("CakeSprite", cake, -22.3f, -83.4f, "a");
		// The hand-over clip calls "end" when it finishes, and CakeHelper sits on the same object.
		Anim(manager.CakeSprite.gameObject, "end", "givetocustomercake");
		manager.CakeSprite.gameObject.AddComponent<CakeHelper>();
		manager.IcingSprite = Sprite("IcingSprite", cake, 0, 0, "a");
		manager.SprinklesSprite = Sprite("SprinklesSprite", cake, 0, 0, "a");
		manager.TextSprite = Sprite("TextSprite", cake, 0, 0, "a");
		manager.BoxSprite = Sprite("BoxSprite", cake, 0, 0, "a");
		manager.Ribbon = Sprite("RibbonSprite", cake, 0, 0, "a");
		manager.BowSprite = Sprite("BowSprite", cake, 0, 0, "a");
		manager.Card = Sprite("CardSprite", cake, 0, 0, "a");
		manager.OrderObj = Obj("Order", null, 300, 250, false);
		Scaler(manager.OrderObj);
		manager.OrderCake = Sprite("OrderCake", manager.OrderObj, 0, 0, "a");
		manager.OrderIcing = Sprite("OrderIcing", manager.OrderObj, 0, 0, "a");
		manager.OrderSprinkels = Sprite("OrderSprinkles", manager.OrderObj, 0, 0, "a");
		manager.OrderText = Sprite("OrderText", manager.OrderObj, 0, 0, "a");
		manager.OrderBox = Sprite("OrderBox", manager.OrderObj, 0, 0, "a");
		manager.OrderRibbon = Sprite("OrderRibbon", manager.OrderObj, 0, 0, "a");
		manager.OrderBow = Sprite("OrderBow", manager.OrderObj, 0, 0, "a");
		manager.OrderCard = Sprite("OrderCard", manager.OrderObj, 0, 0, "a");
		manager.CakeDecorationBtns = Tabs("DecorationTab");
		manager.CakePackingBtns = Tabs("PackingTab");
		// Each line stores the option names on the manager and builds that step's buttons, which
		// write to the given sprite.
		manager.CakeBtns = Items("CakeBtns", manager.StringsCake = new[] { "cake1", "cake2" }, manager.CakeSprite);
		manager.CakeIcingBtns = Items("IcingBtns", manager.StringsIcing = new[] { "icing1", "icing2" }, manager.IcingSprite);
		manager.CakeSprinklesBtns = Items("SprinklesBtns", manager.StringsSprinkels = new[] { "sprinkles1", "sprinkles2" }, manager.SprinklesSprite);
		manager.CakeTextBtns = Items("TextBtns", manager.StringsText = new[] { "text1", "text2" }, manager.TextSprite);
		manager.CakeBoxBtns = Items("BoxBtns", manager.StringsBox = new[] { "box1", "box2" }, manager.BoxSprite);
		manager.CakeRibbonBtns = Items("RibbonBtns", manager.StringsRibbon = new[] { "ribbon1", "ribbon2" }, manager.Ribbon);
		manager.CakeBowBtns = Items("BowBtns", manager.StringsBow = new[] { "bow1", "bow2" }, manager.BowSprite);
		manager.CakeCardBtns = Items("CardBtns", manager.StringsCard = new[] { "card1", "card2" }, manager.Card);
		manager.particles = Particles();
	}

	/// <summary>Four step tabs, each with a TweenScale and its tick as first child.</summary>
	static GameObject Tabs(string name)
	{
		// The tab group is named after the tab name plus "s"; its four tabs sit at y -80 to -320.
		GameObject group = Obj(name + "s", null, -500, 0);
		for (int i = 1; i <= 4; i++)
		{
			// Tabs and their ticks start inactive.
			GameObject tab = Obj(name + i, group, 0, i * -80, false);
			Scaler(tab);
			Obj(name + i + "Tick", tab, 0, 0, false);
		}
		return group;
	}

	/// <summary>A step's item buttons, named by their text, hidden until their step.</summary>
	static GameObject Items(string name, string[] texts, UISprite target)
	{
		GameObject group = Obj(name, null, 0, -350);
		for (int i = 0; i < texts.Length; i++)
		{
			// The button is first registered with a null click, then the entry is replaced by Doit
			// once ItemAddScript is added.
			ItemAddScript item = Button(texts[i], group, i * 100, 0, null, false).AddComponent<ItemAddScript>();
			Scaler(item.gameObject);
			item.text = texts[i];
			item.targetSprite = target;
			clicks[item.gameObject] = item.Doit;
		}
		return group;
	}

	static void IceCream()
	{
		Common();
		IceCreamManager manager = Sounds(Obj("IceCreamManager").AddComponent<IceCreamManager>());
		manager.numberOfCustomers = 1;
		// spriteChild 1 adds a Body sprite in front of the "Child" one.
		manager.MainCharacter = Customer(null, out manager.startPos, out manager.stopPost, out manager.endPos, 1);
		manager.hand1 = Sprite("Hand1", null, -400, -200, "hand", false).gameObject;
		manager.hand2 = Sprite("Hand2", null, -300, -200, "hand", false).gameObject;
		manager.hand3 = Sprite("Hand3", null, -200, -200, "hand", false).gameObject;
		GameObject stand = Obj("Stand", null, 0, -150);
		// The stand's tag and 200 by 200 collider make it the drop target for the ice cream parts.
		stand.tag = "iceCreamStand";
		Box(stand, 200);
		GameObject iceCream = Obj("IceCream", stand);
		// The ice cream clip calls eventTrigger at its end, and AnimationHelper sits on the same
		// object.
		manager.iceCreamAnimation = Anim(iceCream, "eventTrigger", "icecreamdone");
		iceCream.AddComponent<AnimationHelper>();
		manager.Cup = Sprite("Cup", iceCream, 0, 0, "cup", false).gameObject;
		manager.Cone = Sprite("Cone", iceCream, 0, 0, "cone", false).gameObject;
		GameObject scoop = Obj("ScoopHolder", iceCream, 0, 60);
		Anim(scoop, null, "scoopdrop");
		scoop.AddComponent<ScoopScript>();
		manager.Scoop = Sprite("Scoop", scoop, 0, 0, null, false);
		manager.Sprinkels = Sprite("Sprinkels", iceCream, 0, 90, "sprinkle1", false);
		manager.Bunties = Sprite("Bunties", iceCream, 0, 90, "sprinkle2", false);
		manager.Chocolate = Sprite("Chocolate", iceCream, 0, 90, "chocolate", false);
		manager.Berry = Sprite("Berry", iceCream, 0, 110, "cherry", false);
		manager.ScoopOrders = new[] { "vanillascoop", "chocolatescoop", "strawberryscoop" };
		manager.holderOrders = new[] { "cone", "cup" };
		manager.extrasOrders = new[] { "sprinkels", "bunties", "chocolate", "cherry" };
		manager.orderHolder = Obj("OrderHolder", null, 300, 250, false);
		manager.BaseOrder = Sprite("BaseOrder", manager.orderHolder, 0, 0, null);
		manager.ScoopOrder = Sprite("ScoopOrder", manager.orderHolder, 0, 50, null);
		manager.ExtraOrder = Sprite("ExtraOrder", manager.orderHolder, 0, 100, null);
		for (int i = 0; i < manager.ScoopOrders.Length; i++)
		{
			// The three flavours sit at x -150, 0 and 150, tagged "scoop", and each ButtonHelper
			// carries its flavour name.
			GameObject flavour = Sprite(manager.ScoopOrders[i], null, i * 150 - 150, 150, manager.ScoopOrders[i]).gameObject;
			flavour.tag = "scoop";
			Box(flavour);
			flavour.AddComponent<ButtonHelper>().text = manager.ScoopOrders[i];
		}
		GameObject buttons = Obj("Buttons", null, 0, -300);
		ConeDragAndDrop cone = Draggable<ConeDragAndDrop>("ConeButton", buttons, -400, 0);
		// These buttons clone on drag from a template under prefabs; Program.Drag then moves the
		// copy it finds in touch.dragged.
		cone.cloneOnDrag = true;
		cone.clonePrefab = Draggable<ConeDragAndDrop>("ConeDrag", prefabs, 0, 0).gameObject;
		CupDragAndDrop cup = Draggable<CupDragAndDrop>("CupButton", buttons, -300, 0);
		cup.cloneOnDrag = true;
		cup.clonePrefab = Draggable<CupDragAndDrop>("CupDrag", prefabs, 0, 0).gameObject;
		ScoopDragAndDrop scoopButton = Draggable<ScoopDragAndDrop>("ScoopButton", buttons, -200, 0);
		scoopButton.cloneOnDrag = true;
		scoopButton.clonePrefab = Draggable<ScoopDragAndDrop>("ScoopDrag", prefabs, 0, 0).gameObject;
		Button("SprinkelsButton", buttons, 100, 0, manager.AddSprinkels);
		Button("BuntiesButton", buttons, 200, 0, manager.AddBunties);
		Button("ChocolateButton", buttons, 300, 0, manager.AddChocolate);
		Button("BerryButton", buttons, 400, 0, manager.Addberry);
		manager.particles = Particles();
	}

	/// <summary>
	/// The sprite takes the object's name and gets a collider, so it can be pressed and dragged.
	/// </summary>
	static T Draggable<T>(string name, GameObject parent, float x, float y) where T : UIDragDropItem, new()
	{
		GameObject go = Sprite(name, parent, x, y, name).gameObject;
		Box(go);
		return go.AddComponent<T>();
	}

	static void Coffee()
	{
		Common();
		CoffeeManager manager = Sounds(Obj("CoffeeManager").AddComponent<CoffeeManager>());
		manager.numberOfCustomers = 1;
		manager.MainCharacter = Customer(null, out manager.startPos, out manager.stopPost, out manager.endPos);
		manager.childCharacter = manager.MainCharacter.transform.GetChild(0).GetComponent<TweenPosition>();
		manager.hand1 = Sprite("Hand1", null, -300, 100, "hand").gameObject;
		manager.hand2 = Sprite("Hand2", null, 0, -200, "hand", false).gameObject;
		manager.coffeemachineBtn = Button("CoffeeMachine", null, -300, 50, manager.onCoffeeMachineClick);
		manager.CoffeeMachineMug = Sprite("MachineMug", null, -300, -50, "mug").gameObject;
		Box(manager.CoffeeMachineMug);
		manager.coffeLatte = Sprite("Latte", manager.CoffeeMachineMug, 0, 0, "latte");
		// A fill of 0 starts the latte mug empty.
		manager.coffeLatte.fillAmount = 0f;
		manager.drippingCofee = Sprite("Dripping", manager.CoffeeMachineMug, 0, 40, "dripping", false).gameObject;
		manager.Holder = Obj("Tray", null, -205.7f, -158.9f);
		Anim(manager.Holder, null, "givetray");
		manager.CoffeeReadyMug = Sprite("ReadyMug", manager.Holder, -40, 0, "mug", false).gameObject;
		Scaler(manager.CoffeeReadyMug);
		manager.CoffeeCap = Sprite("Cap", manager.Holder, -40, 30, "cap", false).gameObject;
		manager.donut = Sprite("Donut", manager.Holder, 40, 0, null, false).gameObject;
		// All three donut clips call AnimationTrigger at their end.
		Anim(manager.donut, "AnimationTrigger", "donut1", "donut2", "donut3");
		manager.donut.AddComponent<CoffeeParticlesHelper>();
		for (int i = 1; i <= 3; i++)
		{
			// The local copy gives each button its own donut name instead of sharing the loop
			// variable.
			string donut = "donut" + i;
			Button("Donut" + i, null, i * 100, -300, () => manager.AddDonut(donut));
		}
		Button("Give", null, 0, -300, manager.giveOrderToCustomer);
		manager.OrderHolder = Obj("OrderHolder", null, 300, 250, false);
		manager.DonutOrder = Sprite("DonutOrder", manager.OrderHolder, 0, 0, null);
		manager.particles = Particles();
	}

	static void Billing()
	{
		Common();
		BillingManager manager = Sounds(Obj("BillingManager").AddComponent<BillingManager>());
		manager.packetsList = new List<PurchaseDragScript>();
		for (int i = 1; i <= 3; i++)
		{
			// All three packets start at the same spot, each carrying a label and a small Scan
			// collider with ScnnerLight.
			GameObject packet = Sprite("Packet" + i, null, -379, 23.9f, "packet" + i).gameObject;
			Box(packet);
			Sprite("Label" + i, packet, 0, 0, "label");
			GameObject scan = Obj("Scan" + i, packet);
			Box(scan, 20);
			scan.AddComponent<ScnnerLight>();
			manager.packetsList.Add(Sounds(packet.AddComponent<PurchaseDragScript>()));
		}
		GameObject scanner = Obj("Scanner", null, 0, 23.9f);
		// The scanner is tagged "packet" and the bag "PurchaseTrolly", which serve as the drop
		// targets in this scene.
		scanner.tag = "packet";
		Box(scanner, 60);
		manager.scannerLight = Sprite("ScannerLight", scanner, 0, 50, "light", false).gameObject;
		GameObject bag = Sprite("Bag", null, 300, 23.9f, "bag").gameObject;
		bag.tag = "PurchaseTrolly";
		Box(bag, 150);
		manager.bag = bag.transform;
		manager.hand2 = Sprite("Hand2", null, 0, -200, "hand", false).gameObject;
		CurrencyType.Currency[] notes = { CurrencyType.Currency.FIVE, CurrencyType.Currency.TEN, CurrencyType.Currency.TWENTY };
		for (int i = 0; i < notes.Length; i++)
		{
			// Each note lines up above the slot for the same value; slots are tagged "currency"
			// and hold that value in CurrencyType.
			GameObject note = Sprite("Note" + notes[i], null, i * 150 - 150, -350, "note" + notes[i]).gameObject;
			Box(note);
			Sounds(note.AddComponent<CurrencyDragAndDrop>()).currency = notes[i];
			GameObject slot = Sprite("Slot" + notes[i], null, i * 150 - 150, -150, "slot").gameObject;
			slot.tag = "currency";
			Box(slot);
			slot.AddComponent<CurrencyType>().currency = notes[i];
		}
		// currencyLeft starts at the number of notes, here 3.
		manager.currencyLeft = notes.Length;
		manager.particles = Particles();
	}
}
