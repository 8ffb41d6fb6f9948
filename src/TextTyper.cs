/*
 * A typewriter effect: on Start it takes the Text's current string as the message, clears the
 * Text, then adds one character per step while a looping type sound plays. After the last
 * character the sound stops and the optional next object is turned on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TextTyper : MonoBehaviour
{
    public AudioClip typeSound;
    public GameObject next;
    public float letterPause = 0.05f;
    private string message;
    private Text textComp;
    private AudioSource audio;

    void Start()
    {
        audio = gameObject.AddComponent<AudioSource>();
        audio.loop = true;
        audio.playOnAwake = false;

        textComp = GetComponent<Text>();
        message = textComp.text;
        textComp.text = string.Empty;
        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            textComp.text += letter;
            if (typeSound && !audio.isPlaying)
            {
                audio.clip = typeSound;
                audio.Play();
            }
            yield return 0;
            // Each character waits one frame plus letterPause, so ten characters at 0.05 s each
            // take a little over half a second.
            yield return new WaitForSeconds(letterPause);
        }
        audio.Stop();
        if (next) { next.SetActive(true); }
    }
}
