/*
 * Shows a modal dialog for unlocking a plane, an environment or a pack, or for rating the app, and
 * turns taps on its buttons into coin spending, store purchase requests, restore requests or
 * opening an external page. The caller sets planeIndex, environmentIndex, packIndex,
 * alreadyPurchasedAlert or rateAlert, then calls Setup, which picks the background and places the
 * visible buttons, all sized from GetFactor. Update reacts to touches that end on a button.
 * Purchase and restore taps register this object as locks.notificationListener and show a waiting
 * screen. The public result methods then hide the dialog and tell the menu scripts to close or
 * refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class UnlockAlertScript: MonoBehaviour
{
    /// <summary>
    /// The background currently on screen. Every show and hide path disables this reference before
    /// swapping it, so that only one background stays visible.
    /// </summary>
    private GUITexture alertBackground;
    public GUITexture alertButtonOk;
    public GUITexture alertButtonCancel;
    public GUITexture alertButtonRestore;
    public GUITexture alertButtonPurchasePlane;
    public GUITexture alertButtonPurchaseEnvironment;
    public GUITexture alertButtonPurchasePack;
    public GUITexture alertButtonUnlock;
    public GUITexture alertButtonYes;
    public GUITexture alertButtonNo;
    public Locks locks;
    /// <summary>
    /// The three indices use -1 to mean "not this kind". Setup reads them to decide which dialog
    /// variant to build.
    /// </summary>
    public int planeIndex = -1;
    public int environmentIndex = -1;
    public int packIndex = -1;
    public MenuPlaneSelect menuPlaneSelect;
    public PlaneSelected planeSelected;
    public EnvironmentSelect environmentSelect;
    public MissionSelect missionSelect;
    public GUITexture[] backgrounds;
    public GUITexture[] backgroundsAndroid;
    public GUITexture[] envBackgrounds;
    public GUITexture[] packBackgrounds;
    public GUITexture[] packBackgroundsAndroid;
    public GUITexture iapErrorBackground;
    public GUITexture purchaseWaitingBackground;
    public GUITexture restoreWaitingBackground;
    private bool purchaseSinglePlane = false;
    private bool alwaysTrue = true;
    [System.NonSerialized]
    static string lastSku;
    public bool alreadyPurchasedAlert = false;
    public GUITexture alreadyPurchasedBackground;
    public bool rateAlert = false;
    public GUITexture rateBackground;
    
    /// <summary>
    /// Layout unit: the mean of screen width and height, times 0.1. For example, 1920x1080 gives
    /// (3000 / 2) * 0.1 = 150, so the dialog is 600x750 pixels and each button is 300x90.
    /// </summary>
    public virtual float GetFactor ()
    {
        float factor = Screen.height + Screen.width;
        factor /= 2;
        factor *= 0.1f;
        return factor;
        
    }
    
    /// <summary>
    /// Builds the dialog from the index fields and flags; call it after setting them. An index set
    /// to anything but -1 clears alreadyPurchasedAlert, and either one clears rateAlert. The button
    /// branches below are therefore checked in this order: already-purchased, rate, environment,
    /// pack, plane.
    /// </summary>
    public virtual void Setup ()
    {
        // Looks the object up by name on every call, so the scene must contain a GameObject called
        // "Locks" with a Locks component.
        locks = (Locks)GameObject.Find("Locks").GetComponent(typeof(Locks));
        if(planeIndex != -1 || packIndex != -1 || environmentIndex != -1)
            alreadyPurchasedAlert = false;
        if(planeIndex != -1 || packIndex != -1 || environmentIndex != -1 || alreadyPurchasedAlert)
            rateAlert = false;
        float factor = GetFactor();
        if(planeIndex != -1)
        {
            alertBackground = backgrounds[planeIndex];
            // Both arrays are indexed by the same planeIndex, and backgrounds is read first. Both
            // must therefore be long enough for any plane index, including those of 11 and above.
            if(planeIndex >= 11)
                alertBackground = backgroundsAndroid[planeIndex];
        }
        if(environmentIndex != -1)
            alertBackground = envBackgrounds[environmentIndex];
        if(packIndex != -1)
        {
            alertBackground = packBackgrounds[packIndex];
            // When several indices are set, later assignments win. The background precedence is
            // pack, then environment, then plane, unless a flag replaces it afterwards.
            alertBackground = packBackgroundsAndroid[packIndex];
        }
        if(alreadyPurchasedAlert)
            alertBackground = alreadyPurchasedBackground;
        if(rateAlert)
            alertBackground = rateBackground;
        // Buttons later use x = factor and width = 2 * factor, which centres them in this
        // 4-factor-wide box with a margin of one factor on each side.
        alertBackground.pixelInset = new Rect(0, 0, factor * 4, factor * 5);
        alertBackground.enabled = true;
        alertButtonCancel.gameObject.SetActive(true);
        if(alertButtonYes)
            alertButtonYes.gameObject.SetActive(false);
        if(alertButtonNo)
            alertButtonNo.gameObject.SetActive(false);
        // The already-purchased variant shows only OK, placed in the middle of the dialog.
        if(alreadyPurchasedAlert)
        {
            alertButtonPurchasePack.gameObject.SetActive(false);
            alertButtonPurchasePlane.gameObject.SetActive(false);
            alertButtonRestore.gameObject.SetActive(false);
            alertButtonUnlock.gameObject.SetActive(false);
            alertButtonCancel.gameObject.SetActive(false);
            if(alertButtonOk)
                alertButtonOk.pixelInset = new Rect(factor, factor * 1.25f, factor * 2, (factor * 2) * .3f);
            alertButtonOk.gameObject.SetActive(true);
        }
        else if(rateAlert)
        {
            alertButtonPurchasePack.gameObject.SetActive(false);
            alertButtonPurchasePlane.gameObject.SetActive(false);
            alertButtonRestore.gameObject.SetActive(false);
            alertButtonUnlock.gameObject.SetActive(false);
            alertButtonOk.gameObject.SetActive(false);
            alertButtonCancel.gameObject.SetActive(false);
            alertButtonYes.gameObject.SetActive(true);
            alertButtonNo.gameObject.SetActive(true);
            // Yes sits above No, 0.66 factor apart. Each button is 0.6 factor tall, which leaves a
            // small gap.
            alertButtonYes.pixelInset = new Rect(factor, factor * 1.4f, factor * 2, (factor * 2) * .3f);
            alertButtonNo.pixelInset = new Rect(factor, factor * .74f, factor * 2, (factor * 2) * .3f);
        }
        else if(environmentIndex != -1)
        {
            alertButtonPurchasePack.gameObject.SetActive(false);
            alertButtonPurchasePlane.gameObject.SetActive(false);
            alertButtonPurchaseEnvironment.gameObject.SetActive(true);
            alertButtonRestore.gameObject.SetActive(false);
            if(alertButtonOk)
                alertButtonOk.gameObject.SetActive(false);
            alertButtonUnlock.gameObject.SetActive(true);
            alertButtonUnlock.pixelInset = new Rect(factor, factor * 1.55f, factor * 2, (factor * 2) * .3f);
            alertButtonPurchaseEnvironment.pixelInset = new Rect(factor, factor * .89f, factor * 2, (factor * 2) * .3f);
            alertButtonCancel.pixelInset = new Rect(factor, factor * .23f, factor * 2, (factor * 2) * .3f);
            if(alertButtonOk)
                alertButtonOk.pixelInset = new Rect(factor, factor * 1.55f, factor * 2, (factor * 2) * .3f);

            // Only environments below index 6 are checked against a coin cost here; the others
            // keep Unlock visible. For example, with 40 coins and a cost of 50, Unlock is hidden
            // and only Purchase and Cancel remain.
            if(environmentIndex < 6 && Locks.coins < Locks.envCoinCost[environmentIndex])
                alertButtonUnlock.gameObject.SetActive(false);
        }
        else if(packIndex != -1)
        {
            if(alertButtonPurchaseEnvironment)
                alertButtonPurchaseEnvironment.gameObject.SetActive(false);
            if(alertButtonOk)
                alertButtonOk.gameObject.SetActive(false);
            alertButtonPurchasePack.gameObject.SetActive(true);
            alertButtonPurchasePlane.gameObject.SetActive(false);
            alertButtonRestore.gameObject.SetActive(true);
            alertButtonUnlock.gameObject.SetActive(false);
            alertButtonPurchasePack.pixelInset = new Rect(factor, factor * 1.55f, factor * 2, (factor * 2) * .3f);
            alertButtonRestore.pixelInset = new Rect(factor, factor * .89f, factor * 2, (factor * 2) * .3f);
            alertButtonCancel.pixelInset = new Rect(factor, factor * .2f, factor * 2, (factor * 2) * .3f);
            if(alertButtonOk)
                alertButtonOk.pixelInset = new Rect(factor, factor * 1.55f, factor * 2, (factor * 2) * .3f);
        }
        else if(planeIndex != -1)
        {
            if(alertButtonPurchaseEnvironment)
                alertButtonPurchaseEnvironment.gameObject.SetActive(false);
            if(alertButtonOk)
                alertButtonOk.gameObject.SetActive(false);
            // Planes below index 11 can be unlocked in the app. Higher indices get the store
            // buttons instead: single plane, pack and restore.
            if(planeIndex < 11)
            {
                alertButtonPurchasePack.gameObject.SetActive(false);
                alertButtonPurchasePlane.gameObject.SetActive(false);
                alertButtonRestore.gameObject.SetActive(false);
                alertButtonUnlock.gameObject.SetActive(true);
                alertButtonUnlock.pixelInset = new Rect(factor, factor * 1.55f, factor * 2, (factor * 2) * .3f);
                alertButtonCancel.pixelInset = new Rect(factor, factor * .89f, factor * 2, (factor * 2) * .3f);
                // Hides Unlock only for coin-buyable planes the player can't afford. Planes
                // unlocked by visiting a page or rating keep the button.
                if(locks.IsBuyable(planeIndex) && Locks.coins < Locks.planeCoinCost[planeIndex])
                    alertButtonUnlock.gameObject.SetActive(false);
            }
            else
            {
                alertButtonPurchasePack.gameObject.SetActive(true);
                alertButtonPurchasePlane.gameObject.SetActive(true);
                alertButtonRestore.gameObject.SetActive(true);
                alertButtonUnlock.gameObject.SetActive(false);
                // Buttons stack downward at 2.2, 1.55, 0.89 and 0.2 factor, roughly 0.65 factor
                // apart, with Cancel at the bottom.
                alertButtonPurchasePlane.pixelInset = new Rect(factor, factor * 2.2f, factor * 2, (factor * 2) * .3f);
                alertButtonPurchasePack.pixelInset = new Rect(factor, factor * 1.55f, factor * 2, (factor * 2) * .3f);
                alertButtonRestore.pixelInset = new Rect(factor, factor * .89f, factor * 2, (factor * 2) * .3f);
                alertButtonCancel.pixelInset = new Rect(factor, factor * .2f, factor * 2, (factor * 2) * .3f);
                if(alertButtonOk)
                    alertButtonOk.pixelInset = new Rect(factor, factor * 1.55f, factor * 2, (factor * 2) * .3f);
            }
        }
    }
    
    /// <summary>
    /// Handles every touch that ended this frame. The rate Yes and No checks run on their own,
    /// while the else-if chain below acts on at most one of OK, Cancel, Unlock, Purchase Plane,
    /// Restore, Purchase Pack or Purchase Environment per touch.
    /// </summary>
    public virtual void Update ()
    {
        foreach (Touch touch in Input.touches)
        {
            Vector2 touchPosition = touch.position;
            // Acting only on release means a press triggers a button once, when the finger lifts.
            if(touch.phase != TouchPhase.Ended)
                continue;
            // Opens the store listing that matches Locks.os or Locks.store, then hides the dialog
            // and reloads the menu scene through RateDone.
            if(rateAlert && alertButtonYes && alertButtonYes.gameObject.activeInHierarchy && alertButtonYes.HitTest(touchPosition))
            {
                if(Locks.os == OS.iOS)
                    Application.OpenURL("itms-apps://itunes.apple.com/app/airplane!/idYOUR_APP_ID?ls=1&mt=8");
                else if(Locks.store == Store.GooglePlay)
                    Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID");
                else if(Locks.store == Store.Amazon)
                    Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=YOUR_PACKAGE_ID");
                alertBackground.enabled = false;
                this.gameObject.SetActive(false);
                RateDone();
            }
            if(rateAlert && alertButtonNo && alertButtonNo.gameObject.activeInHierarchy && alertButtonNo.HitTest(touchPosition))
            {
                alertBackground.enabled = false;
                this.gameObject.SetActive(false);
                RateDone();
            }
            if(alertButtonOk && alertButtonOk.gameObject.activeInHierarchy && alertButtonOk.HitTest(touchPosition))
            {
                // In the already-purchased variant, OK reports lastSku to locks as a successful
                // purchase instead of simply closing.
                if(alreadyPurchasedAlert)
                {
                    alertBackground.enabled = false;
                    locks.PurchaseSuccessful(lastSku);
                }
                else
                {
                    alertBackground.enabled = false;
                    // With a zero wait the coroutine has no yield, so StartCoroutine runs its
                    // whole body at once, before SetActive(false) deactivates this object.
                    StartCoroutine(AlertClosed(0.0f));
                    this.gameObject.SetActive(false);
                }
            }
            else if(alertButtonCancel.gameObject.activeInHierarchy && alertButtonCancel.HitTest(touchPosition))
            {
                alertBackground.enabled = false;
                StartCoroutine(AlertClosed(0.0f));
                this.gameObject.SetActive(false);
            }
            else if(alertButtonUnlock.gameObject.activeSelf && alertButtonUnlock.HitTest(touchPosition))
            {
                if(environmentIndex != -1)
                {
                    // Coins are checked again at tap time. For example, 120 coins and a cost of 50
                    // leave 70, which is saved under the "coins" PlayerPrefs key before the unlock
                    // is applied.
                    if(Locks.coins >= Locks.envCoinCost[environmentIndex])
                    {
                        Locks.coins = Locks.coins - Locks.envCoinCost[environmentIndex];
                        PlayerPrefs.SetInt ("coins", Locks.coins);
                        StartCoroutine(UnlockSuccess(0.0f));
                        alertBackground.enabled = false;
                        this.gameObject.SetActive(false);
                    }else
                    {
                        StartCoroutine(AlertClosed(0.0f));
                        alertBackground.enabled = false;
                        this.gameObject.SetActive(false);
                    }
                }
                // This is a separate if rather than an else, so when both indices are set, both
                // branches run.
                if(planeIndex != -1)
                {
                    // Planes unlocked by opening a page are unlocked as soon as the page is
                    // opened; UnlockSuccess runs straight after OpenURL.
                    if(locks.IsFacebook(planeIndex))
                    {
                        Application.OpenURL("https://www.facebook.com/YOUR_PAGE");
                        StartCoroutine(UnlockSuccess(0.0f));
                        alertBackground.enabled = false;
                        this.gameObject.SetActive(false);
                    }
                    else if(locks.IsYouTube(planeIndex))
                    {
                        Application.OpenURL("http://youtu.be/YOUR_VIDEO_ID");
                        StartCoroutine(UnlockSuccess(0.0f));
                        alertBackground.enabled = false;
                        this.gameObject.SetActive(false);
                    }
                    else if(locks.IsRate(planeIndex))
                    {
                        if(Locks.os == OS.iOS)
                            Application.OpenURL("itms-apps://itunes.apple.com/app/airplane!/idYOUR_APP_ID?ls=1&mt=8");
                        else if(Locks.store == Store.GooglePlay)
                            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID");
                        else if(Locks.store == Store.Amazon)
                            Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=YOUR_PACKAGE_ID");
                        StartCoroutine(UnlockSuccess(0.0f));
                        alertBackground.enabled = false;
                        this.gameObject.SetActive(false);
                    }
                    else if(locks.IsBuyable(planeIndex))
                    {
                        if(Locks.coins >= Locks.planeCoinCost[planeIndex])
                        {
                            Locks.coins = Locks.coins - Locks.planeCoinCost[planeIndex];
                            PlayerPrefs.SetInt ("coins", Locks.coins);
                            StartCoroutine(UnlockSuccess(0.0f));
                            alertBackground.enabled = false;
                            this.gameObject.SetActive(false);
                        }else
                        {
                            StartCoroutine(AlertClosed(0.0f));
                            alertBackground.enabled = false;
                            this.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else if(alertButtonPurchasePlane.gameObject.activeSelf && alertButtonPurchasePlane.HitTest(touchPosition))
            {
                // The listener is set before the purchase request, so results arrive at this
                // object. The SKU is built and stored in one step, for example planeIndex 14 gives
                // "plane14".
                purchaseSinglePlane = true;
                locks.notificationListener = this.gameObject;
                locks.notificationListener = this.gameObject;
                ShowPurchaseWaiting();
                locks.Purchase(lastSku = "plane" + planeIndex);
            }
            else if(alertButtonRestore.gameObject.activeSelf && alertButtonRestore.HitTest(touchPosition))
            {
                MonoBehaviour.print("sending restore message to store kit plugin");
                locks.notificationListener = this.gameObject;
                // Registers the listener before asking Locks to restore, then swaps to the restore
                // waiting screen.
                Locks.ProcessRestorePurchases();
                ShowRestoreWaiting();
            }
            else if(alertButtonPurchasePack.gameObject.activeSelf && alertButtonPurchasePack.HitTest(touchPosition))
            {
                // When the dialog was opened for a plane, the pack is taken from the plane index:
                // below 21 gives pack 0, 21 to 30 gives pack 1, and 31 or more gives pack 2. For
                // example, plane 25 buys "pack1". The value stays in packIndex for later Setup
                // calls.
                if(packIndex == -1)
                {
                    if(planeIndex < 21)
                        packIndex = 0;
                    else if(planeIndex < 31)
                        packIndex = 1;
                    else
                        packIndex = 2;
                }
                locks.notificationListener = this.gameObject;
                ShowPurchaseWaiting();
                locks.Purchase(lastSku = "pack" + packIndex);
            }
            else if(alertButtonPurchaseEnvironment && alertButtonPurchaseEnvironment.gameObject.activeSelf && alertButtonPurchaseEnvironment.HitTest(touchPosition))
            {
                locks.notificationListener = this.gameObject;
                ShowPurchaseWaiting();
                // The SKU is "env" followed by the index, for example "env3".
                locks.Purchase(lastSku = "env" + environmentIndex);
            }
        }
    }
    
    /// <summary>
    /// Hides the action buttons and replaces the background with the purchase waiting image, at the
    /// full dialog size. The old background is disabled first because the reference is overwritten.
    /// OK is left as it is.
    /// </summary>
    public virtual void ShowPurchaseWaiting ()
    {
        alertBackground.enabled = false;
        alertButtonPurchasePack.gameObject.SetActive(false);
        alertButtonPurchasePlane.gameObject.SetActive(false);
        if(alertButtonPurchaseEnvironment)
            alertButtonPurchaseEnvironment.gameObject.SetActive(false);
        alertButtonRestore.gameObject.SetActive(false);
        alertButtonUnlock.gameObject.SetActive(false);
        alertButtonCancel.gameObject.SetActive(false);
        alertBackground = purchaseWaitingBackground;
        float factor = GetFactor();
        alertBackground.pixelInset = new Rect(0, 0, factor * 4, factor * 5);
        alertBackground.enabled = true;
    }
    
    /// <summary>
    /// Same as ShowPurchaseWaiting, but shows the restore waiting image.
    /// </summary>
    public virtual void ShowRestoreWaiting ()
    {
        alertBackground.enabled = false;
        alertButtonPurchasePack.gameObject.SetActive(false);
        alertButtonPurchasePlane.gameObject.SetActive(false);
        if(alertButtonPurchaseEnvironment)
            alertButtonPurchaseEnvironment.gameObject.SetActive(false);
        alertButtonRestore.gameObject.SetActive(false);
        alertButtonUnlock.gameObject.SetActive(false);
        alertButtonCancel.gameObject.SetActive(false);
        alertBackground = restoreWaitingBackground;
        float factor = GetFactor();
        alertBackground.pixelInset = new Rect(0, 0, factor * 4, factor * 5);
        alertBackground.enabled = true;
    }
    
    /// <summary>
    /// Must be started with StartCoroutine; calling it directly only builds the iterator. It waits
    /// six seconds, then closes the dialog and refreshes the plane menu's locks so that restored
    /// items appear.
    /// </summary>
    public virtual IEnumerator RestoreFinished ()
    {
        yield return new WaitForSeconds (6.0f);
        alertBackground.enabled = false;
        this.gameObject.SetActive(false);
        if(menuPlaneSelect)
        {
            menuPlaneSelect.RefreshLocks();
            menuPlaneSelect.OnAlertClose();
        }
        if(environmentSelect)
            environmentSelect.OnAlertClose();
        if(missionSelect)
            missionSelect.OnAlertClose();
    }
    
    /// <summary>
    /// Closes and notifies the menus in the same way as a finished restore, then reopens this
    /// object through ShowIAPError with the error background and an OK button.
    /// </summary>
    public virtual void RestoreFailed ()
    {
        alertBackground.enabled = false;
        this.gameObject.SetActive(false);
        if(menuPlaneSelect)
        {
            menuPlaneSelect.RefreshLocks();
            menuPlaneSelect.OnAlertClose();
        }
        if(environmentSelect)
            environmentSelect.OnAlertClose();
        if(missionSelect)
            missionSelect.OnAlertClose();
        ShowIAPError("Restore purchases failed");
    }
    
    /// <summary>
    /// Same closing steps as RestoreFailed, followed by the error screen.
    /// </summary>
    public virtual void InAppPurchasesUnsupported ()
    {
        alertBackground.enabled = false;
        this.gameObject.SetActive(false);
        if(menuPlaneSelect)
        {
            menuPlaneSelect.RefreshLocks();
            menuPlaneSelect.OnAlertClose();
        }
        if(environmentSelect)
            environmentSelect.OnAlertClose();
        if(missionSelect)
            missionSelect.OnAlertClose();
        ShowIAPError("In-app purchasing unsupported");
    }
    
    /// <summary>
    /// Loads the scene by name, so "MenuMapLoader" must be in the build.
    /// </summary>
    public virtual void RateDone ()
    {
        Application.LoadLevel("MenuMapLoader");
    }
    
    /// <summary>
    /// Hides the dialog, refreshes the plane menu's locks so the purchased item shows as unlocked,
    /// and clears both flags so that the next Setup starts from a clean state.
    /// </summary>
    public virtual void PurchaseSuccessful (string sku)
    {
        alertBackground.enabled = false;
        this.gameObject.SetActive(false);
        if(menuPlaneSelect)
        {
            menuPlaneSelect.RefreshLocks();
            menuPlaneSelect.OnAlertClose();
        }
        if(environmentSelect)
            environmentSelect.OnAlertClose();
        if(missionSelect)
            missionSelect.OnAlertClose();
        purchaseSinglePlane = false;
        alreadyPurchasedAlert = false;
        
    }
    
    /// <summary>
    /// The indices must be reset before the flag is set and Setup is called. Otherwise Setup would
    /// clear alreadyPurchasedAlert because an index is still set. lastSku is kept so that OK can
    /// confirm it.
    /// </summary>
    public virtual void PurchasedAlready (string sku)
    {
        this.alertBackground.enabled = false;
        this.gameObject.SetActive(false);
        
        planeIndex = -1;
        environmentIndex = -1;
        packIndex = -1;
        alreadyPurchasedAlert = true;
        Setup();
        this.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// A cancel only closes the dialog and notifies the menus. No error is shown and no locks are
    /// refreshed.
    /// </summary>
    public virtual void PurchaseCancelled (string error)
    {
        purchaseSinglePlane = false;
        alertBackground.enabled = false;
        this.gameObject.SetActive(false);
        if(menuPlaneSelect)
            menuPlaneSelect.OnAlertClose();
        if(environmentSelect)
            environmentSelect.OnAlertClose();
        if(missionSelect)
            missionSelect.OnAlertClose();
    }
    
    /// <summary>
    /// Refreshes the plane menu's locks, then reopens the dialog on the error screen.
    /// </summary>
    public virtual void PurchaseFailed (string error)
    {
        purchaseSinglePlane = false;
        alertBackground.enabled = false;
        this.gameObject.SetActive(false);
        if(menuPlaneSelect)
            menuPlaneSelect.RefreshLocks();
        ShowIAPError("Purchase failed (" + error + ")");
    }
    
    /// <summary>
    /// Turns on OK but leaves the other buttons as the previous screen set them. OK keeps the
    /// position from the last Setup. Tapping it then runs the ordinary close path, unless
    /// alreadyPurchasedAlert is set.
    /// </summary>
    public virtual void ShowIAPError (string error)
    {
        alertBackground.enabled = false;
        alertButtonOk.gameObject.SetActive(true);
        alertBackground = iapErrorBackground;
        float factor = GetFactor();
        alertBackground.pixelInset = new Rect(0, 0, factor * 4, factor * 5);
        alertBackground.enabled = true;
        this.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Applies the unlock to locks for whichever index is set, then tells each linked selector to
    /// close the alert and clear its lock icon. missionSelect is told only when a plane index is
    /// set, because ClearLock needs it.
    /// </summary>
    public virtual IEnumerator UnlockSuccess (float waitTime)
    {
        if(waitTime > 0)
            yield return new WaitForSeconds(waitTime);
        if(planeIndex != -1)
            locks.unlockPlane(planeIndex);
        if(environmentIndex != -1)
            locks.unlockEnv(environmentIndex);
        if(planeSelected)
        {
            planeSelected.OnAlertClose();
            planeSelected.ClearLock();
        }
        if(environmentSelect)
        {
            environmentSelect.OnAlertClose();
            environmentSelect.ClearLock();
        }
        if(missionSelect && planeIndex >= 0)
        {
            missionSelect.OnAlertClose();
            missionSelect.ClearLock(planeIndex);
        }
            
    }
    
    /// <summary>
    /// Notifies each linked selector that the alert has closed, without changing any lock state.
    /// </summary>
    public virtual IEnumerator AlertClosed (float waitTime)
    {
        if(waitTime > 0)
            yield return new WaitForSeconds(waitTime);
        if(planeSelected)
            planeSelected.OnAlertClose();
        if(environmentSelect)
            environmentSelect.OnAlertClose();
        if(missionSelect)
            missionSelect.OnAlertClose();
    }
    
    public virtual void Main ()
    {
    }
    
}
