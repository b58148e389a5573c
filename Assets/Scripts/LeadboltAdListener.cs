/*
 * Keeps a listener object for the Leadbolt ad agent and logs each ad lifecycle event it receives.
 * Awake asks LeadboltAdAgent to retain the game object, using a static flag shared by every
 * instance. It then touches the LeadboltAd singleton so it exists before any ad call. OnEnable
 * attaches ten handlers to the agent's events and OnDisable detaches the same ten, so handlers are
 * live only while the component is enabled.
 */
using UnityEngine;

public class LeadboltAdListener: MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene loads and is shared by every copy of this component. It is
    /// passed by ref so RetainGameObject can both read and set it.
    /// </summary>
    private static bool  _instanceFound = false;

    /// <summary>
    /// Public, so Unity shows it in the Inspector; clearing it silences every handler below.
    /// </summary>
    public bool debug = true;

    void Awake()
    {
        // Keep this object between scenes
        LeadboltAdAgent.RetainGameObject(ref _instanceFound, gameObject);

        // Initialize singleton class
        LeadboltAd.Instance();
    }

    // Remember to subscribe & unsubscribe to events
    void OnEnable()
    {
        // These events are reached through the type, so they are static. They would keep calling
        // this object after it is gone unless OnDisable removes each one. OnDisable also runs when
        // the component is destroyed.
        LeadboltAdAgent.OnAdLoaded                += OnAdLoaded;
        LeadboltAdAgent.OnAdClicked               += OnAdClicked;
        LeadboltAdAgent.OnAdClosed                += OnAdClosed;
        LeadboltAdAgent.OnAdCompleted             += OnAdCompleted;
        LeadboltAdAgent.OnAdFailed                += OnAdFailed;
        LeadboltAdAgent.OnAdProgress              += OnAdProgress;
        LeadboltAdAgent.OnAdAlreadyCompleted      += OnAdAlreadyCompleted;
        LeadboltAdAgent.OnAdPaused                += OnAdPaused;
        LeadboltAdAgent.OnAdResumed               += OnAdResumed;
        LeadboltAdAgent.OnAdCached                += OnAdCached;
    }

    void OnDisable()
    {
        LeadboltAdAgent.OnAdLoaded                -= OnAdLoaded;
        LeadboltAdAgent.OnAdClicked               -= OnAdClicked;
        LeadboltAdAgent.OnAdClosed                -= OnAdClosed;
        LeadboltAdAgent.OnAdCompleted             -= OnAdCompleted;
        LeadboltAdAgent.OnAdFailed                -= OnAdFailed;
        LeadboltAdAgent.OnAdProgress              -= OnAdProgress;
        LeadboltAdAgent.OnAdAlreadyCompleted      -= OnAdAlreadyCompleted;
        LeadboltAdAgent.OnAdPaused                -= OnAdPaused;
        LeadboltAdAgent.OnAdResumed               -= OnAdResumed;
        LeadboltAdAgent.OnAdCached                -= OnAdCached;
    }


    /////////////////////////////////////////////////////////
    /// Callbacks for Ad Events /////////////////////////////
    /////////////////////////////////////////////////////////

    private void OnAdLoaded(LeadboltAdType adType)
    {
        // GetType() gives the runtime class name, so each log line names the listener. Every
        // handler below follows this same pattern for its own event and does nothing else.
        if (debug)
            Debug.Log(GetType() + " - OnAdLoaded() Fired. adType -> " + adType.ToString());
    }

    private void OnAdClicked(LeadboltAdType adType)
    {
        if (debug)
            Debug.Log(GetType() + " - OnAdClicked() Fired. adType -> " + adType.ToString());
    }

    private void OnAdClosed(LeadboltAdType adType)
    {
        if (debug)
            Debug.Log(GetType() + " - OnAdClosed() Fired. adType -> " + adType.ToString());
    }

    private void OnAdCompleted(LeadboltAdType adType)
    {
        if (debug)
            Debug.Log(GetType() + " - OnAdCompleted() Fired. adType -> " + adType.ToString());
    }

    private void OnAdFailed(LeadboltAdType adType)
    {
        if (debug)
            Debug.Log(GetType() + " - OnAdFailed() Fired. adType -> " + adType.ToString());
    }

    private void OnAdProgress(LeadboltAdType adType)
    {
        if (debug)
            Debug.Log(GetType() + " - OnAdProgress() Fired. adType -> " + adType.ToString());
    }

    private void OnAdAlreadyCompleted(LeadboltAdType adType)
    {
        if (debug)
            Debug.Log(GetType() + " - OnAdAlreadyCompleted() Fired. adType -> " + adType.ToString());
    }

    private void OnAdPaused(LeadboltAdType adType)
    {
        if (debug)
            Debug.Log(GetType() + " - OnAdPaused() Fired. adType -> " + adType.ToString());
    }

    private void OnAdResumed(LeadboltAdType adType)
    {
        if (debug)
            Debug.Log(GetType() + " - OnAdResumed() Fired. adType -> " + adType.ToString());
    }

    private void OnAdCached(LeadboltAdType adType)
    {
        if (debug)
            Debug.Log(GetType() + " - OnAdCached() Fired. adType -> " + adType.ToString());
    }
}
