/*
 * Runs a cake-ordering loop. A customer sprite tweens to the table, and a random eight-layer order
 * (cake, icing, sprinkles, text, box, ribbon, bow, card) is drawn from the string arrays and
 * pushed onto cakeStack. The order icons and button groups are then revealed one step at a time.
 * Item buttons report through AddCakeItem, which accepts an item only when it equals the top of
 * cakeStack, then pops it and starts the coroutine for the next step. SendCustomerEnd tweens the
 * customer away and queues the next one until numberOfCustomers drops below zero and the billing
 * scene loads. The button-group routines share lastActiveBtn so each group hides the previous one,
 * and ScreenBlocker is switched on during most transitions and off when they end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CakeMakerManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake so ItemAddScript and other callers reach the manager through
    /// CakeMakerManager.Instance; a second manager in the scene would overwrite it.
    /// </summary>
    public static CakeMakerManager Instance;
    public GameObject CakeDecorationBtns;
    public GameObject CakePackingBtns;
    public GameObject CakeBtns;
    public GameObject CakeIcingBtns;
    public GameObject CakeSprinklesBtns;
    public GameObject CakeTextBtns;
    public GameObject CakeBoxBtns;
    public GameObject CakeBowBtns;
    public GameObject CakeRibbonBtns;
    public GameObject CakeCardBtns;

    public UISprite CakeSprite;
    public UISprite IcingSprite;
    public UISprite SprinklesSprite;
    public UISprite TextSprite;
    public UISprite BoxSprite;
    public UISprite BowSprite;
    public UISprite Ribbon;
    public UISprite Card;

    /// <summary>
    /// The button group currently shown. Each Enable...Routine for a layer group hides this group's
    /// children first and then replaces it with its own group. It is null before the first group is
    /// shown, and then the hide step is skipped.
    /// </summary>
    public GameObject lastActiveBtn;
    public UISprite OrderCake;
    public UISprite OrderIcing;
    public UISprite OrderSprinkels;
    public UISprite OrderText;
    public UISprite OrderBox;
    public UISprite OrderBow;
    public UISprite OrderRibbon;
    public UISprite OrderCard;

    /// <summary>
    /// Sprite names an order may ask for, one array per layer; each array must hold at least one
    /// name or the random index in prepareOrder fails. AddCakeItem routes steps by substrings such
    /// as "cake", "icing" and "sprinkl", so each name must contain its layer's word.
    /// </summary>
    public string[] StringsCake;
    public string[] StringsIcing;
    public string[] StringsSprinkels;
    public string[] StringsText;
    public string[] StringsBox;
    public string[] StringsBow;
    public string[] StringsRibbon;
    public string[] StringsCard;
    public Animation CakeAnimation;

    public Transform startPos;
    public Transform stopPost;
    public Transform endPos;
    public GameObject MainCharacter;
    public TweenPosition
    childCharacter;
    public GameObject OrderObj;

    /// <summary>
    /// Counts down once per served customer, and a customer is still sent while the value is zero
    /// or more. A value of 2 serves three customers (2, 1, 0), and the decrement to -1 ends the
    /// game.
    /// </summary>
    public int numberOfCustomers;

    /// <summary>
    /// The tween currently moving MainCharacter; a new one is added for each walk in or out and
    /// destroyed when that walk ends or before the next walk-in starts.
    /// </summary>
    private TweenPosition tweenPostion;
    /// <summary>
    /// Expected items, top first: prepareOrder pushes card first and cake last, so pops run cake,
    /// icing, sprinkles, text, box, ribbon, bow, card.
    /// </summary>
    public Stack<string> cakeStack = new Stack<string>();

    public AudioClip letsDoThisClip;
    public AudioClip putItemIn;
    public AudioClip thankYouClip;

    /// <summary>
    /// One clip is picked at random from each array: orderOfcoure when an order is shown, thankyou
    /// when a customer leaves. Each array must be non-empty.
    /// </summary>
    public AudioClip[] orderOfcoure;
    public AudioClip[] thankyou;
    public AudioClip endGameClip;
    public AudioClip particlesClip;
    public GameObject particles;

	void Awake ()
	{
	    // Assigned in Awake because Unity runs every Awake before any Start, so Instance is ready
	    // when Start methods call into the manager.
	    Instance = this;
	}

	void Start ()
	{
	    AudioManager.Instance.PlayAnClip(letsDoThisClip);
	    sendCustomer();

	    // Reads the stored mute flag, defaulting to 0: 0 gives full listener volume, and any other
	    // value silences all audio.
	    int muted = PlayerPrefs.GetInt("muted", 0);
	    if(muted == 0)
            AudioListener.volume = 1;
	    else
	        AudioListener.volume = 0;
	}

    /// <summary>
    /// The delay is in seconds. Start uses the default of 1, and SendCustomerEnd passes 3, which
    /// outlasts the leaving customer's 1.5 s walk.
    /// </summary>
    public void sendCustomer( int delay = 1 )
    {
        StartCoroutine(sendCustomerRoutine(delay));
    }
    
    IEnumerator sendCustomerRoutine(int delay)
    {
        // Hides the order icons at once, before the delay, so the previous order's icons vanish
        // while the old customer is still walking off.
        resetOrders();
        yield return new WaitForSeconds(delay);
        // At -1 no customer is sent, and endGame loads the billing scene instead.
        if (numberOfCustomers >= 0)
        {
            // Integer Random.Range excludes its upper bound, so the sprite name is "1", "2" or
            // "3"; MakePixelPerfect then resizes the sprite to that image.
            childCharacter.GetComponent<UISprite>().spriteName = Random.Range(1, 4).ToString();
            childCharacter.GetComponent<UISprite>().MakePixelPerfect();
            // Removes the leftover tween and adds a fresh one that moves MainCharacter from
            // startPos to stopPost in world space over 1 s.
            NGUITools.Destroy(tweenPostion);
            tweenPostion = MainCharacter.AddComponent<TweenPosition>();
            tweenPostion.ResetToBeginning();
            tweenPostion.from = startPos.transform.position;
            tweenPostion.to = stopPost.transform.position;
            tweenPostion.worldSpace = true;
            tweenPostion.duration = 1;
            tweenPostion.PlayForward();

            // EventDelegate calls onCustomerReachedTable by name when the tween finishes, so
            // renaming that method breaks the arrival step without a compile error.
            EventDelegate del = new EventDelegate(this, "onCustomerReachedTable");
            EventDelegate.Add(MainCharacter.GetComponent<TweenPosition>().onFinished, del);
        }
        else
        {
            endGame();
        }
        
    }

    /// <summary>
    /// Runs when the customer reaches the table. It clears the built cake and the order icons,
    /// draws and pushes a new order, and then starts the stepwise reveal with the cake icon.
    /// </summary>
    void onCustomerReachedTable()
    {

        ScreenBlocker.instance.Turnoff();
        NGUITools.Destroy(tweenPostion);
        resetCake();
        emptyOrder();
        prepareOrder();
        showOrderFirst();
        OrderObj.SetActive(true);
    }

    /// <summary>
    /// Counts the served customer, resets the cake sprite's transform, and tweens MainCharacter
    /// from stopPost to endPos over 1.5 s. The next customer is queued in the same call, so its 3 s
    /// delay starts now rather than when this walk ends.
    /// </summary>
    public void SendCustomerEnd()
    {
        resetCake();

        AudioManager.Instance.PlayAnClip(thankyou[Random.Range(0, thankyou.Length)]);
        numberOfCustomers--;
        ScreenBlocker.instance.turnOn();
        // Puts the cake sprite back at a fixed local position and unit scale before the next cake
        // is built.
        CakeSprite.transform.localPosition = new Vector3(-22.3f, -83.4f);
        CakeSprite.transform.localScale = Vector3.one;

        OrderObj.SetActive(false);
        tweenPostion = MainCharacter.AddComponent<TweenPosition>();
        tweenPostion.from = stopPost.transform.position;
        tweenPostion.to = endPos.transform.position;
        tweenPostion.worldSpace = true;
        tweenPostion.duration = 1.5f;
        tweenPostion.PlayForward();

        // The end of the walk out is handled by onCustomerReachedEnd, which is also bound by name.
        EventDelegate del = new EventDelegate(this, "onCustomerReachedEnd");
        EventDelegate.Add(MainCharacter.GetComponent<TweenPosition>().onFinished, del);
        sendCustomer(3);
    }
    /// <summary>
    /// At the end of the walk out, this destroys that tween and shows the cake-base buttons again
    /// through EnableCakeBtns, which first hides the group held in lastActiveBtn.
    /// </summary>
    void onCustomerReachedEnd()
    {
        OrderObj.SetActive(false);
        NGUITools.Destroy(tweenPostion);
        Debug.Log("Reset");
        EnableCakeBtns();
    ScreenBlocker.instance.Turnoff();
    }

    public void endGame()
    {
        StartCoroutine(endGameRoutine());
    }

    /// <summary>
    /// Plays the end clip and turns the blocker on, then waits 1.5 s before the billing scene
    /// replaces this one.
    /// </summary>
    IEnumerator endGameRoutine()
    {
        AudioManager.Instance.PlayAnClip(endGameClip);
        ScreenBlocker.instance.turnOn();
        yield return new WaitForSeconds(1.5f);

		Application.LoadLevel(LevelLoaderConstants.BILLING);
    }

    /// <summary>
    /// Sets all eight layer sprites to the name "a", the same name emptyOrder gives the order
    /// icons, so every customer starts with a blank cake.
    /// </summary>
    public void resetCake()
    {
        CakeSprite.spriteName = "a";
        IcingSprite.spriteName = "a";
        SprinklesSprite.spriteName = "a";
        TextSprite.spriteName = "a";
        BoxSprite.spriteName = "a";
        BowSprite.spriteName = "a";
        Ribbon.spriteName = "a";
        Card.spriteName = "a";
    }

    void emptyOrder()
    {
        OrderCake.spriteName = "a";
        OrderIcing.spriteName = "a";
        OrderSprinkels.spriteName = "a";
        OrderText.spriteName = "a";
        OrderBox.spriteName = "a";
        OrderBow.spriteName = "a";
        OrderRibbon.spriteName = "a";
        OrderCard.spriteName = "a";
    }

    /// <summary>
    /// Each assignment expression yields the chosen name, so the same string is shown on the order
    /// icon and pushed onto the stack. Pushing card first and cake last puts cake on top, matching
    /// the order that showOrder2nd through showOrder8th follow.
    /// </summary>
    void prepareOrder()
    {
        cakeStack.Push(OrderCard.spriteName = StringsCard[Random.Range(0, StringsCard.Length)]);
        cakeStack.Push(OrderBow.spriteName = StringsBow[Random.Range(0, StringsBow.Length)]);
        cakeStack.Push(OrderRibbon.spriteName = StringsRibbon[Random.Range(0, StringsRibbon.Length)]);
        cakeStack.Push(OrderBox.spriteName = StringsBox[Random.Range(0, StringsBox.Length)]);
        cakeStack.Push(OrderText.spriteName = StringsText[Random.Range(0, StringsText.Length)]);
        cakeStack.Push(OrderSprinkels.spriteName = StringsSprinkels[Random.Range(0, StringsSprinkels.Length)]);
        cakeStack.Push(OrderIcing.spriteName = StringsIcing[Random.Range(0, StringsIcing.Length)]);
        cakeStack.Push(OrderCake.spriteName = StringsCake[Random.Range(0, StringsCake.Length)]);
    }

    void showOrderFirst()
    {
        StartCoroutine(showOrderFirstRoutine());
    }

    /// <summary>
    /// First step of an order: plays a random order clip and shows the panel and the cake icon. It
    /// then starts the decoration tabs and the cake-base buttons together, since both routines run
    /// side by side.
    /// </summary>
    IEnumerator showOrderFirstRoutine()
    {
        AudioManager.Instance.PlayAnClip(orderOfcoure[Random.Range(0, orderOfcoure.Length)]);
        ScreenBlocker.instance.turnOn();
        OrderObj.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderCake.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        EnableCakeDecorationsBtns();
        EnableCakeBtns();
        ScreenBlocker.instance.Turnoff();
    }
    void showOrder2nd()
    {
        StartCoroutine(showOrder2ndRoutine());
    }
    /// <summary>
    /// Replays the panel's scale tween and switches on the first child of decoration tab 0, which
    /// EnableCakeDecorationsRoutine switched off when the order began. After short waits it shows
    /// the icing icon and icing buttons. The later showOrder routines repeat this with the next tab
    /// child, icon and button group.
    /// </summary>
    IEnumerator showOrder2ndRoutine()
    {
        OrderObj.GetComponent<TweenScale>().ResetToBeginning();
        OrderObj.GetComponent<TweenScale>().PlayForward();
        ScreenBlocker.instance.turnOn();
        CakeDecorationBtns.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderObj.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderIcing.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        EnableCakeIcingBtns();
        ScreenBlocker.instance.Turnoff();
    }
    void showOrder3rd()
    {
        StartCoroutine(showOrder3rdRoutine());
    }
    IEnumerator showOrder3rdRoutine()
    {
        OrderObj.GetComponent<TweenScale>().ResetToBeginning();
        OrderObj.GetComponent<TweenScale>().PlayForward();
        ScreenBlocker.instance.turnOn();
        CakeDecorationBtns.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderObj.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderSprinkels.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        EnableCakeSprinklesBtns();
        ScreenBlocker.instance.Turnoff();
    }
    void showOrder4th()
    {
        StartCoroutine(showOrder4thRoutine());
    }
    IEnumerator showOrder4thRoutine()
    {
        OrderObj.GetComponent<TweenScale>().ResetToBeginning();
        OrderObj.GetComponent<TweenScale>().PlayForward();
        ScreenBlocker.instance.turnOn();
        CakeDecorationBtns.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderObj.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderText.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        EnableCakeTextBtns();
        ScreenBlocker.instance.Turnoff();
    }
    void showOrder5th()
    {
        StartCoroutine(showOrder5thRoutine());
    }
    IEnumerator showOrder5thRoutine()
    {
        OrderObj.GetComponent<TweenScale>().ResetToBeginning();
        OrderObj.GetComponent<TweenScale>().PlayForward();
        ScreenBlocker.instance.turnOn();
        CakeDecorationBtns.transform.GetChild(3).GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderObj.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderBox.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        // At the box step the packing tabs replace the decoration tabs first; the extra 0.3 s wait
        // lets that swap start before the box buttons come in.
        EnableCakePackingBtns();
        yield return new WaitForSeconds(0.3f);
        EnableCakeBoxBtns();
        ScreenBlocker.instance.Turnoff();
    }
    void showOrder6th()
    {
        StartCoroutine(showOrder6thRoutine());
    }
    IEnumerator showOrder6thRoutine()
    {
        OrderObj.GetComponent<TweenScale>().ResetToBeginning();
        OrderObj.GetComponent<TweenScale>().PlayForward();
        ScreenBlocker.instance.turnOn();
        // From here the first children of packing tabs 0, 1 and 2 are switched on for ribbon, bow
        // and card. The card branch in AddCakeItem switches on the one under tab 3.
        CakePackingBtns.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderObj.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderRibbon.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        EnableCakeRibbonBtns();
        ScreenBlocker.instance.Turnoff();
    }
    void showOrder7th()
    {
        StartCoroutine(showOrder7thRoutine());
    }
    IEnumerator showOrder7thRoutine()
    {
        OrderObj.GetComponent<TweenScale>().ResetToBeginning();
        OrderObj.GetComponent<TweenScale>().PlayForward();
        ScreenBlocker.instance.turnOn();
        CakePackingBtns.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderObj.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderBow.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        EnableCakeBowBtns();
        ScreenBlocker.instance.Turnoff();
    }

    void showOrder8th()
    {
        StartCoroutine(showOrder8thRoutine());
    }
    IEnumerator showOrder8thRoutine()
    {
        OrderObj.GetComponent<TweenScale>().ResetToBeginning();
        OrderObj.GetComponent<TweenScale>().PlayForward();
        ScreenBlocker.instance.turnOn();
        CakePackingBtns.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderObj.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        OrderCard.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        EnableCakeCardBtns();
        ScreenBlocker.instance.Turnoff();
    }

    /// <summary>
    /// Hides the icons for icing through card; the cake icon is switched on in
    /// showOrderFirstRoutine.
    /// </summary>
    void resetOrders()
    {
        OrderCard.gameObject.SetActive(false);
        OrderBow.gameObject.SetActive(false);
        OrderIcing.gameObject.SetActive(false);
        OrderRibbon.gameObject.SetActive(false);
        OrderSprinkels.gameObject.SetActive(false);
        OrderText.gameObject.SetActive(false);
        OrderBox.gameObject.SetActive(false);
    }

    public void EnableCakeDecorationsBtns()
    {
        StartCoroutine(EnableCakeDecorationsRoutine());
    }

    IEnumerator EnableCakeDecorationsRoutine()
    {
        // For each decoration tab index, waits 0.1 s and hides the packing tab at that index. With
        // four decoration tabs, packing tabs 0 to 3 clear over 0.4 s.
        for(int i = 0;i < CakeDecorationBtns.transform.childCount;i++)
        {
            yield return new WaitForSeconds(0.1f);
            CakePackingBtns.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Clears the first child of every decoration tab; showOrder2nd to showOrder5th switch
        // these on again as steps complete.
        for(int a = 0; a < CakeDecorationBtns.transform.childCount; a++)
        {
            CakeDecorationBtns.transform.GetChild(a).GetChild(0).gameObject.SetActive(false);
        }
        // Then tweens the tabs in one by one, 0.1 s apart.
        for (int i = 0; i < CakeDecorationBtns.transform.childCount; i++)
        {
            CakeDecorationBtns.transform.GetChild(i).gameObject.SetActive(true);
            CakeDecorationBtns.transform.GetChild(i).GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void EnableCakePackingBtns()
    {
        StartCoroutine(EnableCakePackingRoutine());
    }
    /// <summary>
    /// Swaps decoration tabs for packing tabs. It clears the first child of every packing tab,
    /// shrinks and hides the decoration tabs one by one, and then scales the packing tabs in, 0.1 s
    /// apart.
    /// </summary>
    IEnumerator EnableCakePackingRoutine()
    {
        for (int a = 0; a < CakePackingBtns.transform.childCount; a++)
        {
            CakePackingBtns.transform.GetChild(a).GetChild(0).gameObject.SetActive(false);
        }
        for (int i = 0; i < CakeDecorationBtns.transform.childCount; i++)
        {
            CakeDecorationBtns.transform.GetChild(i).GetComponent<TweenScale>().PlayReverse();
            yield return new WaitForSeconds(0.1f);
            CakeDecorationBtns.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < CakePackingBtns.transform.childCount; i++)
        {
            CakePackingBtns.transform.GetChild(i).gameObject.SetActive(true);
            CakePackingBtns.transform.GetChild(i).GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void EnableCakeBtns()
    {
        StartCoroutine(EnableCakeRoutine());
    }

    /// <summary>
    /// Pattern shared by every Enable...Routine below. It reverses the TweenScale on each child of
    /// lastActiveBtn, waits 0.1 s and hides that child, then records the new group and tweens its
    /// children in 0.1 s apart. With four children on each side, a swap takes about 0.8 s. Every
    /// child needs a TweenScale component.
    /// </summary>
    IEnumerator EnableCakeRoutine()
    {
        if (lastActiveBtn != null)
        {
            for (int i = 0; i < lastActiveBtn.transform.childCount; i++)
            {
                lastActiveBtn.transform.GetChild(i).GetComponent<TweenScale>().PlayReverse();
                yield return new WaitForSeconds(0.1f);
                lastActiveBtn.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        // lastActiveBtn is updated before the new children appear, so a swap started meanwhile
        // hides this group.
        lastActiveBtn = CakeBtns;
        for (int i = 0; i < CakeBtns.transform.childCount; i++)
        {
            CakeBtns.transform.GetChild(i).gameObject.SetActive(true);
            CakeBtns.transform.GetChild(i).GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void EnableCakeIcingBtns()
    {
        StartCoroutine(EnableCakeIcingBtnsRoutine());
    }

    /// <summary>
    /// Same hide-then-show swap as EnableCakeRoutine, with the icing buttons as the new group.
    /// </summary>
    IEnumerator EnableCakeIcingBtnsRoutine()
    {
        if (lastActiveBtn != null)
        {
            for (int i = 0; i < lastActiveBtn.transform.childCount; i++)
            {
                lastActiveBtn.transform.GetChild(i).GetComponent<TweenScale>().PlayReverse();
                yield return new WaitForSeconds(0.1f);
                lastActiveBtn.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        lastActiveBtn = CakeIcingBtns;
        for (int i = 0; i < CakeIcingBtns.transform.childCount; i++)
        {
            CakeIcingBtns.transform.GetChild(i).gameObject.SetActive(true);
            CakeIcingBtns.transform.GetChild(i).GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
        }
    }
    public void EnableCakeSprinklesBtns()
    {
        StartCoroutine(EnableCakeSprinklesBtnsRoutine());
    }

    IEnumerator EnableCakeSprinklesBtnsRoutine()
    {
        if (lastActiveBtn != null)
        {
            for (int i = 0; i < lastActiveBtn.transform.childCount; i++)
            {
                lastActiveBtn.transform.GetChild(i).GetComponent<TweenScale>().PlayReverse();
                yield return new WaitForSeconds(0.1f);
                lastActiveBtn.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        lastActiveBtn = CakeSprinklesBtns;
        for (int i = 0; i < CakeSprinklesBtns.transform.childCount; i++)
        {
            CakeSprinklesBtns.transform.GetChild(i).gameObject.SetActive(true);
            CakeSprinklesBtns.transform.GetChild(i).GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
        }
    }
    public void EnableCakeTextBtns()
    {
        StartCoroutine(EnableCakeTextBtnsRoutine());
    }

    IEnumerator EnableCakeTextBtnsRoutine()
    {
        if (lastActiveBtn != null)
        {
            for (int i = 0; i < lastActiveBtn.transform.childCount; i++)
            {
                lastActiveBtn.transform.GetChild(i).GetComponent<TweenScale>().PlayReverse();
                yield return new WaitForSeconds(0.1f);
                lastActiveBtn.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        lastActiveBtn = CakeTextBtns;
        for (int i = 0; i < CakeTextBtns.transform.childCount; i++)
        {
            CakeTextBtns.transform.GetChild(i).gameObject.SetActive(true);
            CakeTextBtns.transform.GetChild(i).GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
        }
    }
    public void EnableCakeBoxBtns()
    {
        StartCoroutine(EnableCakeBoxRoutine());
    }

    IEnumerator EnableCakeBoxRoutine()
    {
        if (lastActiveBtn != null)
        {
            for (int i =0;i < lastActiveBtn.transform.childCount; i++)
            {
                lastActiveBtn.transform.GetChild(i).GetComponent<TweenScale>().PlayReverse();
                yield return new WaitForSeconds(0.1f);
                lastActiveBtn.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        lastActiveBtn = CakeBoxBtns;
        for (int i = 0; i < CakeBoxBtns.transform.childCount; i++)
        {
            CakeBoxBtns.transform.GetChild(i).gameObject.SetActive(true);
            CakeBoxBtns.transform.GetChild(i).GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void EnableCakeBowBtns()
    {
        StartCoroutine(EnableCakeBowRoutine());
    }

    IEnumerator EnableCakeBowRoutine()
    {
        if (lastActiveBtn != null)
        {
            for (int i = 0; i < lastActiveBtn.transform.childCount; i++)
            {
                lastActiveBtn.transform.GetChild(i).GetComponent<TweenScale>().PlayReverse();
                yield return new WaitForSeconds(0.1f);
                lastActiveBtn.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        lastActiveBtn = CakeBowBtns;
        for (int i = 0; i < CakeBowBtns.transform.childCount; i++)
        {
            CakeBowBtns.transform.GetChild(i).gameObject.SetActive(true);
            CakeBowBtns.transform.GetChild(i).GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
        }
    }
    public void EnableCakeRibbonBtns()
    {
        StartCoroutine(EnableCakeRibbonRoutine());
    }

    IEnumerator EnableCakeRibbonRoutine()
    {
        if (lastActiveBtn != null)
        {
            for (int i = 0; i < lastActiveBtn.transform.childCount; i++)
            {
                lastActiveBtn.transform.GetChild(i).GetComponent<TweenScale>().PlayReverse();
                yield return new WaitForSeconds(0.1f);
                lastActiveBtn.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        lastActiveBtn = CakeRibbonBtns;
        for (int i = 0; i < CakeRibbonBtns.transform.childCount; i++)
        {
            CakeRibbonBtns.transform.GetChild(i).gameObject.SetActive(true);
            CakeRibbonBtns.transform.GetChild(i).GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void EnableCakeCardBtns()
    {
        StartCoroutine(EnableCakeCardRoutine());
    }

    /// <summary>
    /// Card buttons are the last group; once the card matches, AddCakeItem starts the hand-over
    /// instead of opening another group.
    /// </summary>
    IEnumerator EnableCakeCardRoutine()
    {
        if (lastActiveBtn != null)
        {
            for (int i = 0; i < lastActiveBtn.transform.childCount; i++)
            {
                lastActiveBtn.transform.GetChild(i).GetComponent<TweenScale>().PlayReverse();
                yield return new WaitForSeconds(0.1f);
                lastActiveBtn.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        lastActiveBtn = CakeCardBtns;
        for (int i = 0; i < CakeCardBtns.transform.childCount; i++)
        {
            CakeCardBtns.transform.GetChild(i).gameObject.SetActive(true);
            CakeCardBtns.transform.GetChild(i).GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Plays "givetocustomercake" on the cake sprite's own Animation and leaves the blocker on;
    /// onCustomerReachedEnd and onCustomerReachedTable switch it off again.
    /// </summary>
    public void giveToCustomer()
    {
        CakeSprite.GetComponent<Animation>().Play("givetocustomercake");
        ScreenBlocker.instance.turnOn();
    }
    /// <summary>
    /// Called by item buttons with the layer sprite to fill and the item's sprite name. A match
    /// with the top of cakeStack spawns particles, plays a clip, fills the sprite, pops the stack
    /// and starts the next step. Any other item is still drawn on the sprite but leaves the stack
    /// unchanged, so the expected item can be placed later.
    /// </summary>
    public void AddCakeItem(UISprite sprite, string text)
    {
        CakeAnimation.Play();
        // Between customers the stack is empty, and an item placed then is taken as a wrong one.
        if (cakeStack.Count > 0 && cakeStack.Peek() == text)
        {
            var obj = NGUITools.AddChild(CakeAnimation.gameObject, particles);
            // Keeps the spawned particles' x and y but sets local z to -100.
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -100);
            AudioManager.Instance.PlayAnClip(particlesClip);
            sprite.spriteName = text;
            cakeStack.Pop();
            // The next step is chosen by the first substring found, tested in this order. A name
            // such as "ribbonbox" takes the box branch, because "box" is tested before "ribbon".
            if (text.Contains("cake"))
            {
                showOrder2nd();
            }
            else if (text.Contains("icing"))
            {
                showOrder3rd();
            }
            else if (text.Contains("sprinkl"))
            {
                showOrder4th();
            }
            else if (text.Contains("text"))
            {
                showOrder5th();
            }
            else if (text.Contains("box"))
            {
                showOrder6th();
            }
            else if (text.Contains("ribbon"))
            {
                showOrder7th();
            }
            else if (text.Contains("bow"))
            {
                showOrder8th();
            }
            else if (text.Contains("card"))
            {
                // Final item: switches on the first child of packing tab 3, keeps the blocker on,
                // and after 1 s calls giveToCustomer by name through Invoke.
                CakePackingBtns.transform.GetChild(3).GetChild(0).gameObject.SetActive(true);
                ScreenBlocker.instance.turnOn();
                Invoke("giveToCustomer", 1.0f);
            }
        }
        else
        {
            // Wrong item, or any item placed between customers: only a different clip plays.
            AudioManager.Instance.PlayAnClip(putItemIn);
            sprite.spriteName = text;
        }
    }

    void Update()
    {
    }
}
