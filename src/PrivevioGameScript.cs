/*
 * Drives the intro scene: after fixed delays it starts a screen fade, hides one object, then
 * either shows a promotion panel or goes straight to a timed loading animation that loads build
 * index 1. The panel appears only when ads are enabled and the promoted package has no launch
 * intent on the device; each of its buttons hides it and resumes loading. The menu music started
 * here is kept across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PrivevioGameScript : MonoBehaviour {

    public AudioSource menuSound;
    public Text loading;
    public GameObject shg;
    public GameObject dsf;
    public GameObject localAd;
    public GoogleAnalyticsV4 gA;
	// Use this for initialization
	void Start ()
    {
        StartCoroutine(waiter(0.6f));
    }
    IEnumerator waiter(float w)
    {
        // Waits 2.5 seconds before the fade and then 1.3 more before choosing between the
        // promotion and loading.
        yield return new WaitForSeconds(2.5f);
        dsf.GetComponent<DefaultScreenFader>().myScreenFadeerFunction();

        yield return new WaitForSeconds(1.3f);

        shg.SetActive(false);
        // Shown only when ads are on and the promoted package is not found; otherwise loading
        // starts at 0.6 second steps.
        if (!IsAppInstalled("com.example.promoapp") && PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.HideBanner();
            //Google Analytics
            gA.LogEvent("Flying Saucer Ad", "Displayed", "at INTRO", 1);
            localAd.SetActive(true);
        }
        else
        {
            localAd.SetActive(false);
            StartCoroutine(waiter1(0.6f));
        }
        

    }
    IEnumerator waiter1(float w)
    {
        // Eight waits of w: 4.8 seconds at 0.6 or 4.0 at 0.5, cycling the dots twice before
        // loading.
        playMenuSound();
        yield return new WaitForSeconds(w);
        loading.text = "Loading.";

        yield return new WaitForSeconds(w);
        loading.text = "Loading..";
        yield return new WaitForSeconds(w);
        loading.text = "Loading...";
        yield return new WaitForSeconds(w);
        loading.text = "Loading";
        yield return new WaitForSeconds(w);
        loading.text = "Loading.";
        yield return new WaitForSeconds(w);
        loading.text = "Loading..";
        yield return new WaitForSeconds(w);
        loading.text = "Loading...";
        yield return new WaitForSeconds(w);

        SceneManager.LoadScene(1);
    }
    void playMenuSound()
    {
        menuSound.Play();
        // Keeps the music's object alive through the scene change; GamePlay later looks up an
        // object named MenuSound to pause and resume it.
        DontDestroyOnLoad(menuSound);
    }

    public void OnClickAd()
    {
        //Google Analytics
        gA.LogEvent("Flying Saucer Ad", "Clicked Ad", "at INTRO", 1);
        // Opens the store page of the promoted package, then continues loading with 0.5 second
        // steps.
        Application.OpenURL("market://details?id="+ "com.example.promoapp");
        localAd.SetActive(false);
        StartCoroutine(waiter1(0.5f));
    }

    public void OnClickInstall()
    {
        //Google Analytics
        gA.LogEvent("Flying Saucer Ad", "Clicked Install", "at INTRO", 2);
        Application.OpenURL("market://details?id=" + "com.example.promoapp");
        localAd.SetActive(false);
        StartCoroutine(waiter1(0.5f));
    }

    public void OnCloseAd()
    {
        //Google Analytics
        gA.LogEvent("Flying Saucer Ad", "Clicked Later", "at INTRO", 3);
        localAd.SetActive(false);
        StartCoroutine(waiter1(0.5f));
    }

    public bool IsAppInstalled(string bundleID)
    {
        // Gets the package manager from the current Android activity through the Java bridge.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (System.Exception e)
        {
            Debug.Log("exception" + e.Message);
        }

        // A null launch intent, or an exception that left it null, counts as not installed.
        if (launchIntent == null) { return false; }
        return true;



    }



}
