/*
 * Runs the ice-cream serving loop: a customer walks to the counter, prepareOrder picks a random
 * holder, scoop and extra, and the player must add them in a fixed order. The order lives in
 * IcecreamStack, pushed as cherry, extra, scoop, holder, so the holder is on top. Each Add or
 * On...Click method peeks, pops only on a match and otherwise signals an invalid move.
 * SendCustomerEnd, which AnimationHelper.eventTrigger also calls, clears the order, walks the
 * customer out and schedules the next one. A negative numberOfCustomers ends the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IceCreamManager : MonoBehaviour
{

		public GameObject hand1;
		public GameObject hand2;
		public GameObject hand3;

		public GameObject Cup;
		public GameObject Cone;

		public UISprite Scoop;
		public UISprite Sprinkels;
		public UISprite Bunties;
		public UISprite Chocolate;
		public UISprite Berry;

		/// <summary>
		/// prepareOrder matches holder entries against "cone" and "cup", and extras against
		/// "sprinkels", "bunties", "chocolate" and "cherry".
		/// </summary>
		public string[] ScoopOrders;
		public string[] holderOrders;
		public string[] extrasOrders;

		public UISprite BaseOrder;
		public UISprite ScoopOrder;
		public UISprite ExtraOrder;

		public GameObject orderHolder;
	
		private TweenPosition tweenPostion;

		public Stack<string> IcecreamStack = new Stack<string> ();

		public AudioClip letsDoThisClip;
		public AudioClip putItemIn;
		public AudioClip endGameClip;
		public AudioClip thankYouClip;

		public Transform startPos;
		public Transform stopPost;
		public Transform endPos;
		public GameObject MainCharacter;
		
		public int numberOfCustomers;
		public AudioClip[] orderOfcoure;
		public AudioClip[] thankyou;

		static public IceCreamManager Instance;
		public Animation iceCreamAnimation;

		public GameObject particles;

		void Awake ()
		{
				Instance = this;
		}

		// Use this for initialization
		void Start ()
		{
				sendCustomer (1);
				AudioManager.Instance.PlayAnClip (letsDoThisClip);
				int sound = PlayerPrefs.GetInt ("muted", 0);
				if (sound == 0) {
						AudioListener.volume = 1;
				} else {
						AudioListener.volume = 0;
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public void sendCustomer (int delay = 1)
		{
				StartCoroutine (sendCustomerRoutine (delay));
		}
	
		IEnumerator sendCustomerRoutine (int delay)
		{
				yield return new WaitForSeconds (delay);
				// Sets the customer sprite to "1", "2" or "3" (upper bound exclusive) on child
				// index 1, so the child order under MainCharacter matters.
				MainCharacter.transform.GetChild (1).GetComponent<UISprite> ().spriteName = Random.Range (1, 4).ToString ();
				MainCharacter.transform.GetChild (1).GetComponent<UISprite> ().MakePixelPerfect ();
				// Starting from n, customers arrive at n, n-1 … 0, so n+1 are served before the
				// negative count ends the game.
				if (numberOfCustomers >= 0) {
						NGUITools.Destroy (tweenPostion);
						tweenPostion = MainCharacter.AddComponent<TweenPosition> ();
						tweenPostion.ResetToBeginning ();
						tweenPostion.from = startPos.transform.position;
						tweenPostion.to = stopPost.transform.position;
						tweenPostion.worldSpace = true;
						tweenPostion.duration = 1.5f;
						tweenPostion.PlayForward ();
						EventDelegate del = new EventDelegate (this, "onCustomerReachedTable");// allocate a delegate
						EventDelegate.Add (MainCharacter.GetComponent<TweenPosition> ().onFinished, del);
				} else {
						endGame ();
				}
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
				PlayerPrefs.SetString (LevelLoaderConstants.LEVELTOLOAD, LevelLoaderConstants.SELECTION);
				Application.LoadLevel ("end");
		}
	
		void onCustomerReachedTable ()
		{
				AudioManager.Instance.PlayAnClip (orderOfcoure [Random.Range (0, orderOfcoure.Length)]);
				NGUITools.Destroy (tweenPostion);
				prepareOrder ();
				orderHolder.SetActive (true);
	
		}
	
		void prepareOrder ()
		{
			
				// Pushed first, the cherry is the last step of every order. If the extra is also
				// "cherry", the stack holds two cherries and Addberry must succeed twice.
				IcecreamStack.Push ("cherry");
				// Any extras value not listed below pushes nothing and leaves ExtraOrder showing
				// its previous sprite.
				switch (extrasOrders [Random.Range (0, extrasOrders.Length)]) {

				case "sprinkels":
						ExtraOrder.spriteName = "sprinkle1";
						IcecreamStack.Push ("sprinkle1");
						break;
				case "bunties":
						ExtraOrder.spriteName = "sprinkle2";
						IcecreamStack.Push ("sprinkle2");
						break;
				case "chocolate":
						ExtraOrder.spriteName = "chocolate";
						IcecreamStack.Push ("chocolate");
						break;
				case "cherry":
						ExtraOrder.spriteName = "cherry";
						IcecreamStack.Push ("cherry");
						break;
				}
				string scoopOrder = ScoopOrders [Random.Range (0, ScoopOrders.Length)];
				ScoopOrder.spriteName = scoopOrder;
				IcecreamStack.Push (scoopOrder);
				string holder = holderOrders [Random.Range (0, holderOrders.Length)];
				if (holder == "cone") {
						BaseOrder.spriteName = "cone_big";
						// Each hint hand is shown only once: the PlayerPrefs flag, once set to 1,
						// persists across sessions.
						if(PlayerPrefs.GetInt("icecreamHand1",0)==0){
						hand1.SetActive(true);
						PlayerPrefs.SetInt("icecreamHand1",1);
						}
				} else if (holder == "cup") {
						BaseOrder.spriteName = "cup_big";
						if(PlayerPrefs.GetInt("icecreamHand2",0)==0){
						hand2.SetActive(true);
							PlayerPrefs.SetInt("icecreamHand2",1);
						}
				}
				// The holder value is pushed whatever it is. A value other than "cone" or "cup"
				// leaves BaseOrder unchanged, and neither OnCupClick nor OnConeClick can match it.
				IcecreamStack.Push (holder);
				orderHolder.SetActive (true);
		}
	
		public void OnCupClick ()
		{
				// The count is checked first because Stack.Peek throws on an empty stack.
				if (IcecreamStack.Count == 0)
						return;
				if (IcecreamStack.Peek () == "cup") {
						Cup.gameObject.SetActive (true);
						IcecreamStack.Pop ();
						// An empty stack after the cup means the order is complete, so the finish
						// animation plays; otherwise the scoop hint is offered once.
						if (IcecreamStack.Count == 0) {
								iceCreamAnimation.Play ();
						} else {
							if(PlayerPrefs.GetInt ("icecreamHand3", 0) == 0) {
								hand3.SetActive (true);
								PlayerPrefs.SetInt ("icecreamHand3", 1);
							}
						}
				} else {
						InvalidMovementMethod ();
				}
		}

		public void OnConeClick ()
		{
				if (IcecreamStack.Count == 0)
						return;

				if (IcecreamStack.Peek () == "cone") {
						Cone.gameObject.SetActive (true);
						IcecreamStack.Pop ();
						if (PlayerPrefs.GetInt ("icecreamHand3", 0) == 0) {
								hand3.SetActive (true);
								PlayerPrefs.SetInt ("icecreamHand3", 1);
						}
				} else {
						InvalidMovementMethod ();
				}
		}
	
		/// <summary>
		/// An empty stack means the order is already done, so the finish animation plays again
		/// instead of an error. Only the substring "scoop" is tested here; ScoopDragAndDrop already
		/// requires the exact name before calling.
		/// </summary>
		public void AddScopp (string text)
		{
				if (IcecreamStack.Count == 0) {
						iceCreamAnimation.Play ();
						return;
				}
				if (IcecreamStack.Peek ().Contains ("scoop")) {
						ScoopScript.instance.playAnimation (text);
						IcecreamStack.Pop ();
						hand3.SetActive (false);
				} else {
						InvalidMovementMethod ();
				}
		}

		public void AddSprinkels ()
		{
				if (IcecreamStack.Count == 0) {
						iceCreamAnimation.Play ();
						return;
				}
				Debug.Log (IcecreamStack.Peek ());
				if (IcecreamStack.Peek ().Contains ("sprinkle1")) {
						Sprinkels.gameObject.SetActive (true);
						ScreenBlocker.instance.turnOn (1);
						IcecreamStack.Pop ();
					

					GameObject go = NGUITools.AddChild (Sprinkels.gameObject, particles);

					go.transform.localPosition = new Vector3 (go.transform.localPosition.x, go.transform.localPosition.y, -100);
		} else {
						InvalidMovementMethod ();
				}
		}

		public void AddBunties ()
		{
				if (IcecreamStack.Count == 0) {
						iceCreamAnimation.Play ();
						return;
				}

				Debug.Log (IcecreamStack.Peek ());

				if (IcecreamStack.Peek ().Contains ("sprinkle2")) {
						IcecreamStack.Pop ();
						Bunties.gameObject.SetActive (true);
						ScreenBlocker.instance.turnOn (1);

				GameObject go = NGUITools.AddChild (Bunties.gameObject, particles);

				go.transform.localPosition = new Vector3 (go.transform.localPosition.x, go.transform.localPosition.y, -100);
		} else {
						InvalidMovementMethod ();
				}
		}

		public void AddChocolate ()
		{
				if (IcecreamStack.Count == 0)
						return;
				if (IcecreamStack.Peek ().Contains ("chocolate")) {
						IcecreamStack.Pop ();
						ScreenBlocker.instance.turnOn (1);
						Chocolate.gameObject.SetActive (true);

				GameObject go = NGUITools.AddChild (Chocolate.gameObject, particles);

				go.transform.localPosition = new Vector3 (go.transform.localPosition.x, go.transform.localPosition.y, -100);
		} else {
						InvalidMovementMethod ();
				}
		}

		/// <summary>
		/// The cherry is the bottom entry, so a match usually completes the order and plays the
		/// finish animation. With a doubled cherry, the animation also plays on the first of the
		/// two.
		/// </summary>
		public void Addberry ()
		{
				if (IcecreamStack.Count == 0)
						return;
				if (IcecreamStack.Peek ().Contains ("cherry")) {
						IcecreamStack.Pop ();
						ScreenBlocker.instance.turnOn (1);
						Berry.gameObject.SetActive (true);
						ScreenBlocker.instance.turnOn ();
						Debug.Log (IcecreamStack.Count);

				GameObject go = NGUITools.AddChild (Berry.gameObject, particles);

				go.transform.localPosition = new Vector3 (go.transform.localPosition.x, go.transform.localPosition.y, -100);
						iceCreamAnimation.Play ();
		} else {
						InvalidMovementMethod ();
				}
		}
	
		public void SendCustomerEnd ()
		{
				// reset runs first, so leftover entries such as a second cherry are cleared before
				// the count drops.
				reset ();
				numberOfCustomers--;
				AudioManager.Instance.PlayAnClip (thankyou [Random.Range (0, thankyou.Length)]);
				ScreenBlocker.instance.turnOn ();
				orderHolder.SetActive (false);
				tweenPostion = MainCharacter.AddComponent<TweenPosition> ();
				tweenPostion.from = stopPost.transform.position;
				tweenPostion.to = endPos.transform.position;
				tweenPostion.worldSpace = true;
				tweenPostion.duration = 1.5f;
				tweenPostion.PlayForward ();
				EventDelegate del = new EventDelegate (this, "onCustomerReachedEnd");// allocate a delegate
				EventDelegate.Add (MainCharacter.GetComponent<TweenPosition> ().onFinished, del);
				// The next customer walks in 3 s later, after the 1.5 s exit walk and
				// onCustomerReachedEnd.
				sendCustomer (3);
		}
	
		public void reset ()
		{
				Cup.SetActive (false);
				Cone.SetActive (false);
				Chocolate.gameObject.SetActive (false);
				Sprinkels.gameObject.SetActive (false);
				Bunties.gameObject.SetActive (false);
				Berry.gameObject.SetActive (false);
				Scoop.gameObject.SetActive (false);
				IcecreamStack.Clear ();
		}
	
		void onCustomerReachedEnd ()
		{
				orderHolder.SetActive (false);
				NGUITools.Destroy (tweenPostion);
				Debug.Log ("Reset");
				// Input is unblocked only here, once the leaving customer has finished the walk.
				ScreenBlocker.instance.Turnoff ();
		}

		/// <summary>
		/// Shared error path for wrong drops; public so the drag scripts can call it.
		/// </summary>
		public void InvalidMovementMethod ()
		{
				Debug.Log ("invalid");
				InvalidMovement.instance.Invalid ();

		}

}
