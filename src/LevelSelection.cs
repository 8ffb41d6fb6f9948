/*
 * A level picker that starts on the level after the saved "Levels" count and lets the player step
 * between level 1 and that level, showing each level's saved stars. Start, OnClickNext and
 * OnClickPrevious each change GameConstant.SelectedLevel, then refresh the label, the stars and
 * the arrows, in that order. Select loads the next scene in the build order, and Back loads the
 * previous one. When "Ads" is 0, ads are fetched on Awake and a banner is shown on Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    public AudioSource buttonClick;
    public GameObject nextButton;
    public GameObject prevButton;
    public Text levelText;
    public GameObject stars;
    public Text testingText;


    public GoogleAnalyticsV4 gA;

    private void Awake()
    {
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.FetchStaticInterstitial();
            AdsManagerKG.FetchVideoInterstitial();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowBanner();
        }

        Time.timeScale = 1f;
        GameConstant.SelectedLevel = PlayerPrefs.GetInt("Levels") + 1;
        // The custom format prints the number as three digits separated by spaces, so level 7
        // reads "0  0  7".
        levelText.text = GameConstant.SelectedLevel.ToString("0  0  0") + "";
        UpdateStars();
        activationOfButtons();
    }




    public void LoadNextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void LoadPreviousScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }



    public void OnClickLock()
    {
        buttonClick.Play();
    }

    public void OnClickBack()
    {
        buttonClick.Play();
        LoadPreviousScene();
    }

    public void OnClickSelect()
    {
        buttonClick.Play();
        LoadNextScene();

    }

    public void UpdateStars()
    {
        // Children 3 to 5 hold the star icons; all of them are hidden before the saved count is
        // shown again.
        for (int i = 3; i <= 5; i++)
        {
            stars.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Star counts are keyed one below the level number, so level 2 reads "Stars1".
        for (int i = 0; i < PlayerPrefs.GetInt("Stars" + (GameConstant.SelectedLevel - 1)); i++)
        {
            stars.transform.GetChild(i + 3).gameObject.SetActive(true);
        }

    }

    public void OnClickNext()
    {
        buttonClick.Play();
        GameConstant.SelectedLevel++;
        levelText.text = GameConstant.SelectedLevel.ToString("0  0  0") + "";
        prevButton.SetActive(true);
        UpdateStars();
        activationOfButtons();


    }

    public void OnClickPrevious()
    {
        buttonClick.Play();
        GameConstant.SelectedLevel--;
        levelText.text = GameConstant.SelectedLevel.ToString("0  0  0") + "";
        nextButton.SetActive(true);
        UpdateStars();
        activationOfButtons();


    }

    /// <summary>
    /// This method only hides arrows. The click handlers show the opposite arrow before calling it,
    /// because stepping away from either end makes that end reachable again.
    /// </summary>
    public void activationOfButtons()
    {
        if (GameConstant.SelectedLevel == 1)
        {
            prevButton.SetActive(false);
        }
        // Next stops at the highest unlocked level or at 999, which keeps the label within three
        // digits.
        if (GameConstant.SelectedLevel == PlayerPrefs.GetInt("Levels") + 1 || GameConstant.SelectedLevel == 999)
        {
            nextButton.SetActive(false);
        }
    }
}
