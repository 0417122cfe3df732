/*
 * Runs the coffee-and-donut serving loop: a customer walks from startPos to stopPost, a random
 * donut order appears, and the player fills a latte, gets a capped mug and picks the matching
 * donut. The flags isCoffeReady and isDonutReady gate the hand-over: only when both are set does
 * hand2 appear and giveOrderToCustomer succeed. Handing over calls SendCustomerEnd, which counts
 * the customer down, walks them to endPos and schedules the next arrival. onCustomerReachedEnd
 * then clears the table and both flags. Once numberOfCustomers is negative, the next arrival ends
 * the game instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoffeeManager : MonoBehaviour
{
		/// <summary>
		/// Arrivals continue while this is zero or more, so a start value of 2 serves three
		/// customers (2, 1, 0, then -1 ends the game).
		/// </summary>
		public int numberOfCustomers;

		public GameObject hand1;
		public GameObject hand2;

		public GameObject CoffeeMachineMug;
		public UISprite coffeLatte;
		public GameObject drippingCofee;
		public GameObject coffeemachineBtn;

		public GameObject CoffeeReadyMug;
		public GameObject CoffeeCap;
		public GameObject donut;
		public GameObject Holder;

		public bool isCoffeReady;
		public bool isDonutReady;

		public Transform startPos;
		public Transform stopPost;
		public Transform endPos;

		public GameObject MainCharacter;
		public TweenPosition childCharacter;

		public UISprite DonutOrder;
		public GameObject OrderHolder;

		private TweenPosition tweenPostion;

		public AudioClip[] orderOfcoure;
		public AudioClip[] thankyou;

		public AudioClip endGameClip;
		public AudioClip cofeeMakerSound;
		public AudioClip cofeeCofeeReadySound;
		public AudioClip coffeePopSound;
		public AudioClip coffeeCapSoun;
		public AudioClip donutPopSound;
		public AudioClip donutwrapperSound;
		public AudioClip orderGiveSound;

		public GameObject particles;

		public static CoffeeManager instance;

		void Awake ()
		{
				instance = this;
		}

		// Use this for initialization
		void Start ()
		{
				sendCustomer (2);
				// A stored "muted" of 0, which is also the default, keeps sound on; any other
				// value sets the global volume to 0.
				int sound = PlayerPrefs.GetInt ("muted", 0);
				if (sound == 0) {
						AudioListener.volume = 1;
				} else {
						AudioListener.volume = 0;
				}
		}

		IEnumerator coffeeFillRoutine ()
		{

				// Hiding the hint and the machine button first keeps the player from starting a
				// second fill while this one runs.
				hand1.SetActive (false);

				coffeemachineBtn.SetActive (false);
				CoffeeMachineMug.SetActive (true);
				drippingCofee.SetActive (true);
				AudioManager.Instance.PlayAnClip (cofeeMakerSound);

				// Each step adds 0.01, so about 100 steps are needed. Each wait lasts at least one
				// frame, so the fill takes at least about a second and longer at low frame rates.
				while (coffeLatte.fillAmount != 1) {
						coffeLatte.fillAmount += 0.01f;  
						yield return new WaitForSeconds (0.01f);
				}
				AudioManager.Instance.PlayAnClip (cofeeCofeeReadySound);

				drippingCofee.SetActive (false);

				GameObject go = NGUITools.AddChild (CoffeeMachineMug.gameObject, particles);

				go.transform.localPosition = new Vector3 (go.transform.localPosition.x, go.transform.localPosition.y, -100);

				AudioManager.Instance.PlayAnClip (donutPopSound);

				yield return new WaitForSeconds (1f);
				putMugOnTabel ();
		}

		public void onCoffeeMachineClick ()
		{
				StartCoroutine (coffeeFillRoutine ());
		}

		public void putMugOnTabel ()
		{
				StartCoroutine (putMugOnTabelRoutine ());
		}

		IEnumerator putMugOnTabelRoutine ()
		{

				CoffeeMachineMug.SetActive (false);
				CoffeeMachineMug.GetComponent<BoxCollider> ().enabled = false;
				CoffeeReadyMug.SetActive (true);
				CoffeeReadyMug.GetComponent<TweenScale> ().PlayForward ();
				AudioManager.Instance.PlayAnClip (coffeePopSound);
				yield return new WaitForSeconds (0.7f);
				AudioManager.Instance.PlayAnClip (coffeePopSound);
				CoffeeCap.SetActive (true);
				yield return new WaitForSeconds (0.7f);
				// The coffee counts as ready only after both 0.7 s steps, so the hand-over cannot
				// be accepted until about 1.4 s after the mug appears.
				isCoffeReady = true;
				AudioManager.Instance.PlayAnClip (coffeeCapSoun);

				showhand2 ();

		}

		/// <summary>
		/// Text must equal the order sprite set in onCustomerReachedTable ("donut1" to "donut3")
		/// and also names the animation clip. A wrong donut, or any donut once one is placed, gives
		/// the invalid feedback.
		/// </summary>
		public void AddDonut (string Text)
		{

				if (Text == DonutOrder.spriteName && !isDonutReady) {
						donut.GetComponent<UISprite> ().spriteName = Text;
						donut.gameObject.SetActive (true);
						donut.GetComponent<Animation> ().Play (Text);
						isDonutReady = true;
						AudioManager.Instance.PlayAnClip (donutPopSound);
						StartCoroutine (wrapperSound (1));
				} else {
						InvalidMovement.instance.Invalid ();
				}
				showhand2 ();
		}

		void showhand2 ()
		{
				if (isDonutReady && isCoffeReady) {
						hand2.SetActive (true);
				}
		}

		IEnumerator wrapperSound (int delay)
		{
				yield return new WaitForSeconds (delay);
				AudioManager.Instance.PlayAnClip (donutwrapperSound);
		}

		public void  giveOrderToCustomer ()
		{
				hand2.SetActive (false);
				if (isCoffeReady && isDonutReady) {
						StartCoroutine (giveOrderToCustomerRoutine ());
				} else {
						InvalidMovement.instance.Invalid ();
				}
		}

		IEnumerator giveOrderToCustomerRoutine ()
		{
				AudioManager.Instance.PlayAnClip (orderGiveSound);
				// Blocks input during the one-second holder animation; SendCustomerEnd turns it on
				// again, and it stays on until the customer has left.
				ScreenBlocker.instance.turnOn ();
				Holder.GetComponent<Animation> ().Play ();
				yield return new WaitForSeconds (1f);
				SendCustomerEnd ();
				ScreenBlocker.instance.turnOn ();

		}

		/// <summary>
		/// Puts the holder back at local (-205.7, -158.9) with z 0 from the Vector2 conversion, at
		/// unit scale. Rewinds the mug tween so its next PlayForward starts over.
		/// </summary>
		void resetTabelHolder ()
		{
				CoffeeReadyMug.SetActive (false);
				donut.SetActive (false);
				Holder.SetActive (true);
				CoffeeReadyMug.GetComponent<TweenScale> ().ResetToBeginning ();
				Holder.transform.localScale = Vector3.one;
				Holder.transform.localPosition = new Vector2 (-205.7f, -158.9f);
		}

		void resetCoffeFillRoutine ()
		{
				coffeemachineBtn.SetActive (true);
				CoffeeMachineMug.SetActive (true);
				drippingCofee.SetActive (false);
				CoffeeCap.SetActive (false);
				coffeLatte.fillAmount = 0f;
		}

		public void endGame ()
		{
				StartCoroutine (endGameRoutine ());
		}

		IEnumerator endGameRoutine ()
		{
				AudioManager.Instance.PlayAnClip (endGameClip);
				ScreenBlocker.instance.turnOn ();
				yield return new WaitForSeconds (1.5f);
				Application.LoadLevel (LevelLoaderConstants.BILLING);
		}

		public void sendCustomer (int delay = 1)
		{
				StartCoroutine (sendCustomerRoutine (delay));
		}

		IEnumerator sendCustomerRoutine (int delay)
		{
				yield return new WaitForSeconds (delay);
				if (numberOfCustomers >= 0) {
						childCharacter.GetComponent<UISprite> ().spriteName = Random.Range (1, 4).ToString ();
						childCharacter.GetComponent<UISprite> ().MakePixelPerfect ();
						NGUITools.Destroy (tweenPostion);
						tweenPostion = MainCharacter.AddComponent<TweenPosition> ();
						tweenPostion.ResetToBeginning ();
						tweenPostion.from = startPos.transform.position;
						tweenPostion.to = stopPost.transform.position;
						tweenPostion.worldSpace = true;
						tweenPostion.duration = 1.5f;
						tweenPostion.PlayForward ();
						// NGUI finds the callback by method name, so renaming
						// onCustomerReachedTable breaks the arrival without a compile error.
						EventDelegate del = new EventDelegate (this, "onCustomerReachedTable");// allocate a delegate
						EventDelegate.Add (MainCharacter.GetComponent<TweenPosition> ().onFinished, del);
				} else {
						endGame ();
				}
		}
	
	
		void onCustomerReachedTable ()
		{
				AudioManager.Instance.PlayAnClip (orderOfcoure [Random.Range (0, orderOfcoure.Length)]);
				NGUITools.Destroy (tweenPostion);
				DonutOrder.spriteName = "donut" + Random.Range (1, 4);
				OrderHolder.SetActive (true);
				
		}

		void SendCustomerEnd ()
		{
				numberOfCustomers--;
				AudioManager.Instance.PlayAnClip (thankyou [Random.Range (0, thankyou.Length)]);
				ScreenBlocker.instance.turnOn ();
				Holder.SetActive (false);
				OrderHolder.SetActive (false);
				tweenPostion = MainCharacter.AddComponent<TweenPosition> ();
				tweenPostion.from = stopPost.transform.position;
				tweenPostion.to = endPos.transform.position;
				tweenPostion.worldSpace = true;
				tweenPostion.duration = 1.5f;
				tweenPostion.PlayForward ();
				EventDelegate del = new EventDelegate (this, "onCustomerReachedEnd");// allocate a delegate
				EventDelegate.Add (MainCharacter.GetComponent<TweenPosition> ().onFinished, del);
				// The next customer starts 3 s later, after this 1.5 s exit walk and the table
				// reset in onCustomerReachedEnd.
				sendCustomer (3);
		}

		void onCustomerReachedEnd ()
		{
		
				OrderHolder.SetActive (false);
				NGUITools.Destroy (tweenPostion);
				Debug.Log ("Reset");
				resetCoffeFillRoutine ();
				resetTabelHolder ();
				// Both flags must be cleared, or the next customer could be handed an order that
				// was never prepared.
				isCoffeReady = false;
				isDonutReady = false;
				ScreenBlocker.instance.Turnoff ();
		}

		// Update is called once per frame
		void Update ()
		{
		}

}
