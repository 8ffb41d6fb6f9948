/*
 * A store screen that resets the time scale and shows the saved cash and medic box counts. It
 * reads both from PlayerPrefs every frame, so any change to those keys shows on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Store : MonoBehaviour
{
    public AudioSource buttonClick;
    public Text coinsText;
    public Text medicsText;

    public GoogleAnalyticsV4 gA;


    void Start()
    {
        Time.timeScale = 1f;
    }


    // Update is called once per frame
    void Update()
    {
        coinsText.text = "x " + PlayerPrefs.GetInt("CurrentCash").ToString();
        medicsText.text = "x " + PlayerPrefs.GetInt("MedicsBox").ToString();
    }

    public void onClickBack()
    {
        buttonClick.Play();
        // Back loads GameConstant.storeScene.
        SceneManager.LoadScene(GameConstant.storeScene);
    }


}
