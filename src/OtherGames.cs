/*
 * A cross-promotion button that cycles through otherGamesData, with the "OtherGames" PlayerPrefs
 * value kept as the index across sessions. Each click logs an analytics event and opens the
 * entry's market page. It then moves the index forward, wrapping back to the start, and swaps the
 * button icon to match.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[Serializable]
public class GamesData
{
	public string name;
	public string link;
	public Sprite icon;
}

public class OtherGames : MonoBehaviour
{
	public AudioSource buttonClick;
	public GoogleAnalyticsV4 gA;
	public GamesData[] otherGamesData;

	private void Awake()
	{
		// A saved index at or past the array length goes back to 0 before IconActivation reads it.
		if (PlayerPrefs.GetInt("OtherGames") >= otherGamesData.Length) { PlayerPrefs.SetInt("OtherGames", 0); }
		IconActivation();
	}

	public void otherGames()
	{
		buttonClick.Play();
		gA.LogEvent("Other Games", SceneManager.GetActiveScene().name, otherGamesData[PlayerPrefs.GetInt("OtherGames")].name, PlayerPrefs.GetInt("OtherGames") + 1);
		Application.OpenURL("market://details?id=" + otherGamesData[PlayerPrefs.GetInt("OtherGames")].link);
		updatePlayerPrefs();
	}

	private void updatePlayerPrefs()
	{
		// With three entries the index runs 0, 1, 2, 0.
		if (PlayerPrefs.GetInt("OtherGames") == otherGamesData.Length - 1) { PlayerPrefs.SetInt("OtherGames", 0); }
		else { PlayerPrefs.SetInt("OtherGames", PlayerPrefs.GetInt("OtherGames") + 1); }

		IconActivation();
	}
	private void IconActivation() { transform.GetChild(0).GetComponent<Image>().sprite = otherGamesData[PlayerPrefs.GetInt("OtherGames")].icon; }
}
