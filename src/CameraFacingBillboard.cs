/*
 * Keeps a world-space health bar turned toward the main camera and, for a zombie, fills it by the
 * zombie's remaining hit points, refreshing every half second. Start reads the zombie's starting
 * hit points as the divisor, then launches a coroutine that reschedules itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraFacingBillboard : MonoBehaviour
{
    private Camera m_Camera;
    private float hitPointDiv;
    private float hitPoints;
    public bool zombie;

    private void Start()
    {
        m_Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        // Assumes the ZombieAI sits on the grandparent and that its hitPoints still holds the full
        // starting value here.
        if(zombie) hitPointDiv = transform.parent.transform.parent.GetComponent<ZombieAI>().hitPoints;
        StartCoroutine(AlternativeUpdate(0.5f));
    }
    private IEnumerator AlternativeUpdate(float w)
    {            
                // Copies the camera's orientation rather than aiming at its position, so every bar
                // stays parallel to the screen.
                transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
                m_Camera.transform.rotation * Vector3.up);
                if(zombie) hitPoints = transform.parent.transform.parent.GetComponent<ZombieAI>().hitPoints;
                // For example, 30 remaining of 100 gives a fill of 0.3.
                transform.GetChild(0).GetComponent<Image>().fillAmount = hitPoints / hitPointDiv;
                // Both children show only while partly damaged, hidden at full health and once the
                // fill reaches zero.
                if(transform.GetChild(0).GetComponent<Image>().fillAmount < 1 && transform.GetChild(0).GetComponent<Image>().fillAmount > 0){
                transform.transform.GetChild(0).gameObject.SetActive(true);
                transform.transform.GetChild(1).gameObject.SetActive(true);
                }else{
                    transform.transform.GetChild(0).gameObject.SetActive(false);
                    transform.transform.GetChild(1).gameObject.SetActive(false);
                }
        yield return new WaitForSeconds(w);
        // Starts a fresh coroutine after each wait instead of looping.
        StartCoroutine(AlternativeUpdate(w));
    }
}
