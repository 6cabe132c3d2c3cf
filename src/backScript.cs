/*
 * Runs the menu background: it stretches the GUI texture over the whole screen, asks for an
 * interstitial ad unless ads are disabled, and starts fetching an internal banner through the
 * shared iasObject. When billing is reported supported, it queries the store inventory. The
 * success handler restores owned unlocks into microTrans flags and PlayerPrefs, consumes
 * consumable items, stores the SKU list and asks for another interstitial. OnGUI draws the loaded
 * internal ad as a clickable button, or falls back to the defaultAd button, and sends an analytics
 * event on each click.
 */
using UnityEngine;
using FOG;
using GoogleUniversalAnalytics;
using System.Collections.Generic;
using FOG2;
using FOG2.Core;

public class backScript : MonoBehaviour {

    /// <summary>
    /// Handed to iasObject only when it holds none yet; everything after that reads iasObject.ias,
    /// not this field.
    /// </summary>
    public IAS ias;
    public GUILocator defaultAd;
    private static Dictionary<string, int> bp;

    void Start() 
    {
        // Placing the texture at the viewport origin makes the pixel inset below count from the
        // screen's lower-left corner.
        transform.position = new Vector3(0f, 0f, -1f);
        // resizeGUI ignores its argument and returns the full screen rect; Update repeats this
        // every frame so the texture follows resolution changes.
        guiTexture.pixelInset = resizeGUI(guiTexture.pixelInset);
        if (!microTrans.disableAds)
        {
            AdmobAd.Instance().LoadInterstitialAd(true);
            Debug.Log("Attempting to load Intersticial");
        }

        addEvents();
        // If a source is already registered, it is reused and this object's ias is ignored.
        if (iasObject.ias == null)
        {
            iasObject.insertIAS(ias);
        }

        // Checked again because the banner request needs a non-null source after the insert
        // attempt.
        if (iasObject.ias != null)
        {
            StartCoroutine(iasObject.ias.GetAdvert(FOG2.Enums.AdSize.Small_Banner));
        }
        
        GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
    }
    
    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
        // Set as soon as billing is supported, before the inventory query returns.
        microTrans.purchasingEnabled = true;
        GoogleIAB.queryInventory( microTrans.app_products );
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
    }
    
    void adLoaded()
    {
        microTrans.adAvailable = true;
        Debug.Log("Ad loaded");
    }
    
    void adFailed(string err)
    {
        microTrans.adAvailable = false;
        Debug.Log("Failed to load Ad");
    }
    
    void addEvents()
    {
		
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += adFailed;
        AdmobAdAgent.OnReceiveAdInterstitial += adLoaded;
    }
    
    void removeEvents()
    {
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
    }
    
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log("Inventory succeeded");
        // An empty purchase list skips both the restore loop and the interstitial reload, but the
        // SKUs are still stored below.
        if (purchases.Count > 0)
        {
            for (int i = 0; i < purchases.Count; i++)
            {
                Debug.Log(purchases[i].productId);
                switch (purchases[i].productId)
                {
                    // Non-consumables are reapplied to flags and PlayerPrefs on every successful
                    // query, so owned items come back even if the saved prefs were cleared.
                    case "unlimited_turbo":
                    {
                        microTrans.unlimitedNitro = true;
                        PlayerPrefs.SetInt("unlimitedNitro", 1);
                        break;
                    }
                    case "unlock_all":
                    {
                        PlayerPrefs.SetInt("UnlockAllLevels", 1);
                        PlayerPrefs.SetInt("Last Track", 5);
                        microTrans.lastTrackPlayed = 5;
                        microTrans.unlockAll = true;
                        break;
                    }
                    case "disable_ads":
                    {
                        PlayerPrefs.SetInt("disableAds", 1);
                        microTrans.disableAds = true;
                        break;
                    }
					
                    // Consumables found in the inventory are only consumed here; this handler
                    // grants nothing for them.
                    case "3_turbo":
                    {
                        GoogleIAB.consumeProduct("3_turbo");
                        break;
                    }
                    case "unlock_next_level":
                    {
                        GoogleIAB.consumeProduct("unlock_next_level");
                        break;
                    }
                }
            }
            Debug.Log("attempting to open load interstitial function");
            // Runs after the loop, so a disable_ads purchase found above already stops the request
            // inside loadInterstitial.
            loadInterstitial();
        }
        microTrans.skus = skus;
        for (int i = 0; i < skus.Count; i++)
            Debug.Log("SKU: "+skus[i].ToString());
    }
    
    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("Inventory query failed");
        Debug.Log("attempting to open load interstitial function");
        // A failed query still requests an interstitial, judged only by the disableAds flag
        // already in memory.
        loadInterstitial();
    }
    
    void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
        microTrans.purchasingEnabled = false;
    }
    
    void loadInterstitial()
    {
        if (!microTrans.disableAds)
        {
            AdmobAd.Instance().LoadInterstitialAd(true);
            Debug.Log("Attempting to load Intersticial");
        }
    }

    void Update()
    {
        guiTexture.pixelInset = resizeGUI(guiTexture.pixelInset);
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // On Android the back button maps to Escape, so pressing back quits the app.
            Application.Quit();
        }
    }
    
    void Exit()
    {
        // Only the billing and inventory handlers are removed; the ad handlers attached in
        // addEvents stay subscribed.
        removeEvents();
    }

    Rect resizeGUI(Rect _rect)
    {
        return new Rect(0, 0, Screen.width, Screen.height);
    }
    
    void OnGUI()
    {
        Vector3 position = new Vector3(0, 0, 0);	
        Quaternion rotation = Quaternion.Euler(0, 0, 0);
        // GUI coordinates are authored for a 1280x760 screen, e.g. on 1920x1080 the scale is 1.5
        // by about 1.42, so the ad rect at (80,260) lands near (120,369).
        Vector3 resizeFactor = new Vector3 (Screen.width / 1280.0f, Screen.height / 760.0f, 1 );	
        GUI.matrix = Matrix4x4.TRS(position, rotation, resizeFactor);

        if (iasObject.ias != null && iasObject.ias.LoadedAdTexture != null)
        {
            // The internal ad is drawn at its texture's own pixel size, in reference units that
            // are then scaled.
            if (GUI.Button(new Rect(80, 260, iasObject.ias.LoadedAdTexture.width, iasObject.ias.LoadedAdTexture.height), iasObject.ias.LoadedAdTexture))
            {
                // The ad's Description field is used as the click-through address.
                API.GoToExternalURL(iasObject.ias.LoadedAdInfo.Description);

                Analytics.gua.beginHit(HitType.Event);
                Analytics.gua.addEventCategory("Internal Advertisement");
                Analytics.gua.addScreenName("AdClicked");
                Analytics.gua.addSessionControl(false);
                Analytics.gua.sendHit();
            }
        }
        else
        {
            // controlRect is refreshed before it is read for the button.
            defaultAd.UpdateRect();

            if (GUI.Button(defaultAd.controlRect, defaultAd.text, defaultAd.style))
            {
                API.GoToExternalURL("https://play.google.com/store/apps/developer?id=Example+Studio");

                Analytics.gua.beginHit(HitType.Event);
                Analytics.gua.addEventCategory("More Games");
                Analytics.gua.addScreenName("ButtonClicked");
                Analytics.gua.addSessionControl(false);
                Analytics.gua.sendHit();
            }

			defaultAd.UpdateRect();
            if (GUI.Button(defaultAd.controlRect, defaultAd.text, defaultAd.style))
            {
				API.GoToExternalURL("https://play.google.com/store/apps/developer?id=Example+Studio");
				
                Analytics.gua.beginHit(HitType.Event);
                Analytics.gua.addEventCategory("More Games");
                Analytics.gua.addScreenName("ButtonClicked");
                Analytics.gua.addSessionControl(false);
                Analytics.gua.sendHit();
            }
        }
    }
}
