/*
 * Draws an in-app purchase shop with Unity's immediate-mode GUI and sends purchases through
 * GoogleIAB. Each OnGUI pass scales the layout from a 1280x760 reference and draws five item
 * buttons, a selector and the selected item's details. Clicking the buy button starts a purchase.
 * Results come back through GoogleIABManager events, which update microTrans and PlayerPrefs and
 * raise a modal message that hides the other controls until it is dismissed.
 */
using System;
using UnityEngine;

public class shopMenu : MonoBehaviour 
{
	public GUILocator buttonStartRace;
	public GUILocator buttonMenu;
	public GUILocator buttonTimes;
	public GUILocator unlockAll;
	
	public GUILocator LevelSelBG;
	public GUILocator LevelSelTitle;
	public GUILocator[] LevelButtons;
	public GUILocator[] LevelButtonsUnLocked;
	public GUILocator[] LevelButtonsSelected;
	public GUILocator levelDescription;
	public GUILocator buyButton;
	public GUILocator text;
	public GUILocator textTitle;
	public GUILocator selector;
	public GUILocator errorMessage;
	public GUILocator messageButton;
	/// <summary>
	/// While true, OnGUI draws only errorMessage and its dismiss button and skips every other
	/// button. The purchase handlers and failed buy checks set it, and messageButton clears it.
	/// </summary>
	private bool _ShowMessage;
	
	public enum PageType {LevelSelect, Help}
	
	/// <summary>
	/// The selection is stored as 3 plus the item index, so values 3 to 7 map to the five items in
	/// order; OnGUI subtracts 3 to get the item position.
	/// </summary>
	public int seletectedLevel = 3;
	
	public PageType page;
	
	//SFX
	public AudioClip buttonClip;
	private AudioSource butAudio;

	void Awake()
	{
		// The component adds its own AudioSource for PlaySound to use. Looping and auto-play are
		// off, so it stays silent until a click.
		butAudio = gameObject.AddComponent<AudioSource>();
		butAudio.loop = false;
		butAudio.playOnAwake = false;
		butAudio.Stop();
	}

	void Start()
	{
		// Loads the saved unlock progress (0 if the key is missing) before the first OnGUI. OnGUI
		// uses it to pick each item's button style and to decide whether the next-level item can
		// still be bought.
		microTrans.lastTrackPlayed = PlayerPrefs.GetInt("Last Track");
		if (iasObject.ias != null)
			iasObject.ias.HideAd();
		this.addEventListeners();
	}
	
	/// <summary>
	/// Returns its argument unchanged so it can wrap GUI.Button inside an if condition; the clip
	/// plays only on the pass where the button reports a click.
	/// </summary>
	private bool PlaySound(bool val)
	{
		if(val)
			butAudio.PlayOneShot(buttonClip, 1.0f);
		return val;
	}
	
	/// <summary>
	/// Applies a completed purchase by product id. It sets the matching microTrans value, saves it
	/// to PlayerPrefs so it lasts across restarts, and sets a success text that the next OnGUI
	/// shows as the modal message. An id that matches no case changes nothing.
	/// </summary>
	private void purchaseSuccessful( GooglePurchase purchase )
	{
		switch(purchase.productId)
		{
			case "unlimited_turbo":
			microTrans.unlimitedNitro = true;
			PlayerPrefs.SetInt ("unlimitedNitro", 1);
			errorMessage.text = "Purchase Successful\n\nUnlimited Nitro has been added to your account.\n\nYou will be given 6 Nitro boosts at the start of each race. Use them wisely.";
			_ShowMessage = true;
			break;
			
			case "unlock_all":
			PlayerPrefs.SetInt ("UnlockAllLevels", 1);
			PlayerPrefs.SetInt ("Last Track", 5);
			microTrans.lastTrackPlayed = 5;
			microTrans.unlockAll = true;
			errorMessage.text = "Purchase Successful\n\nAll levels have been unlocked.";
			_ShowMessage = true;
			break;
			
			case "disable_ads":
			PlayerPrefs.SetInt ("disableAds", 1);
			microTrans.disableAds = true;
			errorMessage.text = "Purchase Successful\n\nThird party advertisements have been disabled between levels.";
			_ShowMessage = true;
			break;

			case "3_turbo":
			// Adds to the current count instead of replacing it, e.g. 2 boosts in stock become 5,
			// and saves the new total.
			microTrans.nitro += 3;
			PlayerPrefs.SetInt ("nitro", microTrans.nitro);
			errorMessage.text = "Purchase Successful\n\n3 x Nitro Boosts have been added to your account. Use them wisely.";
			_ShowMessage = true;
			// Consumable products are consumed after they are credited, so the store lets the
			// player buy them again.
			GoogleIAB.consumeProduct("3_turbo");
			break;
			
			case "unlock_next_level":
			// Moves up one level per purchase, e.g. from 2 to 3. The buy button only starts this
			// purchase while the value is below 5.
			microTrans.lastTrackPlayed++;
			PlayerPrefs.SetInt ("Last Track", microTrans.lastTrackPlayed);
			errorMessage.text = "Purchase Successful\n\nThe next level has been unlocked";
			_ShowMessage = true;
			GoogleIAB.consumeProduct("unlock_next_level");
			break;
		}
	}
	
	private void purchaseFailed(string error)
	{
		Debug.Log("Failed purchase");
		errorMessage.text = "Error\n\n" + error;
		_ShowMessage = true;
	}
	
	private void addEventListeners()
	{
		GoogleIABManager.purchaseSucceededEvent += purchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent += purchaseFailed;
	}

	void OnGUI()
	{
		Vector3 position = new Vector3(0.0F,0.0F,0.0f);
		Quaternion rotation = Quaternion.Euler (0,0,0);
		// The layout is authored at 1280x760 and scaled on each axis, e.g. a 1920x1140 screen
		// gives a factor of 1.5 on both, so every Rect below is in reference units.
		Vector3 resizeFactor = new Vector3((float)Screen.width/1280,(float)Screen.height/760,1);
		GUI.matrix = Matrix4x4.TRS(position, rotation, resizeFactor);
		
		LevelSelBG.UpdateRect();
		levelDescription.UpdateRect();
		LevelSelTitle.UpdateRect();
		buyButton.UpdateRect();
		errorMessage.UpdateRect();
		messageButton.UpdateRect();
		
		GUI.Label(LevelSelBG.controlRect, LevelSelBG.text, LevelSelBG.style);
		
		if(!_ShowMessage)
		{
			// Each selection value maps to one product. For the one-time upgrades, the owned flag
			// is checked first; if it is already set, an error message is shown and the store is
			// not contacted.
			if(GUI.Button(buyButton.controlRect, buyButton.text, buyButton.style))
			{
				// "3_turbo", "unlimited_turbo", "unlock_next_level", "unlock_all", "disable_ads"
				if (seletectedLevel == 3)
				{
					GoogleIAB.purchaseProduct("3_turbo");
				}
				
				if (seletectedLevel == 4)
				{
					if (microTrans.unlimitedNitro == false)
					{
						GoogleIAB.purchaseProduct("unlimited_turbo");
					}
					else
					{
						errorMessage.text = "Error\n\nYou already own this upgrade.";
						_ShowMessage = true;
					}
				}
				
				if (seletectedLevel == 5)
				{
					if (microTrans.lastTrackPlayed < 5)
					{
						GoogleIAB.purchaseProduct("unlock_next_level");
					}
					else
					{
						errorMessage.text = "Error\n\nThere are no levels left to unlock.";
						_ShowMessage = true;
					}
				}
				
				if (seletectedLevel == 6)
				{
					if (microTrans.unlockAll == false)
					{
						GoogleIAB.purchaseProduct("unlock_all");
					}
					else
					{
						errorMessage.text = "Error\n\nYou already own this upgrade.";
						_ShowMessage = true;
					}
				}
				
				if (seletectedLevel == 7)
				{
					if (microTrans.disableAds == false)
					{
						GoogleIAB.purchaseProduct("disable_ads");
					}
					else
					{
						errorMessage.text = "Error\n\nYou already own this upgrade.";
						_ShowMessage = true;
					}
				}
			}	
			
			GUI.Label(LevelSelTitle.controlRect, LevelSelTitle.text, LevelSelTitle.style);
		}
		selector.UpdateRect();
		
		// Turns the selection into an item position from 0 to 4, clamped at 0. The selector moves
		// 20 right and 100 down per position, e.g. selection 5 gives p = 2 and an offset of 40,
		// 200.
		int p = seletectedLevel - 3;
		
		if(p < 0)
			p = 0;
		
		Rect newSelector = new Rect ( selector.controlRect.x + (20 * p) , selector.controlRect.y + (100 * p), selector.controlRect.width, selector.controlRect.height);
		
		if(!_ShowMessage)
		{
			GUI.Label(newSelector, selector.text, selector.style);
			GUI.Label(levelDescription.controlRect, levelDescription.text, levelDescription.style);
		}
		
		GUILocator newButton;
		
		bool available = false;
		string maintext = "no title";
		string singletext = "0.00";
		string desctext = "null";
		
		#region ShopItems
		for(int i=0; i < LevelButtons.Length; i++)
		{
			available = false;
			
			// Items up to the saved last track use the unlocked style; with lastTrackPlayed at 2,
			// items 0 to 2 look unlocked and items 3 and 4 look locked. Both styles stay
			// clickable.
			if(i <= microTrans.lastTrackPlayed)
			{
				available = true;
				newButton = LevelButtonsUnLocked[i];
			}
			else
			{
				newButton = LevelButtons[i];	
			}
			
			newButton.UpdateRect();
			
			// Short-circuiting skips the button, its sound and its click while the message shows.
			// A click sets the selection to 3 plus the item index.
			if(!_ShowMessage && PlaySound(GUI.Button(newButton.controlRect, string.Empty, newButton.style)))
			{
				seletectedLevel = 3 + i;
				Debug.Log("Selected Track : " + seletectedLevel.ToString());
			}
			
			float yPos = newButton.controlRect.y + (newButton.controlRect.height / 2) - 40;
			float xPos = newButton.controlRect.x + (newButton.controlRect.width / 2) - 70;
			float width = 200;
			float height = 100;
			
			Rect labelRect = new Rect((int)xPos, (int)yPos, (int)width, (int)height);
			
			switch(i)
			{
				case 0:
					maintext = "3 x Turbo";
					singletext = "0.99";
					desctext = "You currently have: " + microTrans.nitro + "\n\nUsing the \"N20\" button in-game you can give yourself a quick speed boost. This powerup is best used to gain quick speed or to quickly overtake an opponent. Don't waste it when you're already racing at max speed!";
					break;
					
				case 1:
					maintext = "Unlimited\nTurbo";
					singletext = "1.99";
					desctext = "Purchased: " + microTrans.unlimitedNitro + "\n\nUsing the \"N20\" button in-game you can give yourself a quick speed boost. This powerup is best used to gain quick speed or to quickly overtake an opponent. Don't waste it when you're already racing at max speed!";
					break;
					
				case 2:
					maintext = "Unlock\nNext Level";
					singletext = "0.99";
					break;
				
				case 3:
					maintext = "Unlock\nall Levels";
					singletext = "2.99";
					break;
					
				case 4:
					maintext = "Disable\nAdverts";
					singletext = "0.99";
					break;
			}
			
			// Titles step 20 right and 100 down per item, the same offsets the selector takes when
			// that item is selected.
			if(!_ShowMessage)
				GUI.Label(new Rect(textTitle.controlRect.x + (20 * i) , textTitle.controlRect.y + (100 * i), textTitle.controlRect.width, textTitle.controlRect.height),maintext, textTitle.style);
		}
		
		// Prices start empty, so an item whose product id is absent from microTrans.skus shows no
		// price.
		string srtTurbo   = string.Empty;
		string unlimTurbo = string.Empty;
		string adsPrice    = string.Empty;
		string allLevels  = string.Empty;
		string nextLevel  = string.Empty;
		
		// Get product prices
		for(int i = 0; i < microTrans.skus.Count; ++i) {
			if(microTrans.skus[i].productId == "3_turbo") {
				srtTurbo = microTrans.skus[i].price;
			}
			else if(microTrans.skus[i].productId == "unlimited_turbo") {
				unlimTurbo = microTrans.skus[i].price;
			}
			else if(microTrans.skus[i].productId == "disable_ads") {
				adsPrice = microTrans.skus[i].price;
			}
			else if(microTrans.skus[i].productId == "unlock_all") {
				allLevels = microTrans.skus[i].price;
			}
			else if(microTrans.skus[i].productId == "unlock_next_level") {
				nextLevel = microTrans.skus[i].price;
			}
		}
		#endregion
		
		switch(p)
		{
			case 0:
				maintext = "3 x Turbo";
				singletext = srtTurbo;
				desctext = "You currently have: " + microTrans.nitro + "\n\nUsing the \"N20\" button in-game you can give yourself a quick speed boost. This powerup is best used to gain quick speed or to quickly overtake an opponent. Don't waste it when you're already racing at max speed!";
				break;
				
			case 1:
				maintext = "Unlimited\nTurbo";
				singletext = unlimTurbo;
				desctext = "Purchased: " + microTrans.unlimitedNitro + "\n\nWith this powerup you will be given six boosts at the begining of every race, you will never need to buy boosts again!\nUsing the \"N20\" button in-game you can give yourself a quick speed boost.";
				break;
				
			case 2:
				maintext = "Unlock\nNext Level";
				singletext = nextLevel;
				// Counts down from 5, e.g. a lastTrackPlayed of 2 reads as 3 levels remaining.
				desctext = "Levels remaining: " + (5 - microTrans.lastTrackPlayed) + "\n\nStuck on a level? Purchase this item to skip it!";
				break;
			
			case 3:
				maintext = "Unlock\nall Levels";
				desctext = "Purchased: " + microTrans.unlockAll + "\n\nPlay levels in any order you want by unlocking them all!";
				singletext = allLevels;
				break;
				
			case 4:
				maintext = "Disable\nAdverts";
				desctext = "Purchased: " + microTrans.disableAds + "\n\nSick of seeing adverts between races? Disable all 3rd party advertisements now!";
				singletext = adsPrice;
				break;
		}
		
		// Joins a two-line title into one line and puts the store price below it, e.g.
		// "Unlimited\nTurbo" becomes "Unlimited Turbo" followed by a newline and the
		// unlimited_turbo price.
		maintext = maintext.Replace("\n", " ");
		maintext += "\n" + singletext;
		
		if(!_ShowMessage)
		{
			GUI.Label(new Rect(levelDescription.controlRect.x + 125f, levelDescription.controlRect.y + 40, levelDescription.controlRect.width, 100),maintext, text.style);
			GUI.Label(new Rect(levelDescription.controlRect.x + 125f, levelDescription.controlRect.y + 140, levelDescription.controlRect.width - 220, levelDescription.controlRect.height),desctext, text.style);
		}
		buttonMenu.UpdateRect();
		unlockAll.UpdateRect();
		buttonStartRace.UpdateRect();
		buttonTimes.UpdateRect();
		
		// Message mode shows the stored text and a dismiss button. Clicking it clears the flag so
		// the shop controls return on the next GUI pass.
		if(_ShowMessage)
		{
			GUI.Label(errorMessage.controlRect, errorMessage.text, errorMessage.style);
			if(GUI.Button(messageButton.controlRect, messageButton.text, messageButton.style))
			{
				_ShowMessage = false;
			}
		}

		if(!_ShowMessage && PlaySound(GUI.Button(buttonMenu.controlRect, buttonMenu.text, buttonMenu.style)))
		{
			Application.LoadLevel(0);
		}
	}
}
