/*
 * Unity component that resets the time scale at start and sends a repeating local notification,
 * either directly or after a coroutine delay.
 */
using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour {

    void Start () {
        // WaitForSeconds in waiter counts scaled time, so a time scale of 1 keeps that delay at
        // real seconds.
        Time.timeScale = 1;
    }

    void Update () {
   
    }

    public void Notify()
    {
        LocalNotification.SendRepeatingNotification(1, 15, 15, "Come Back Hunter",
                 "Lets HUNT some DEERS!!!", new Color32(0xff, 0x44, 0x44, 255),
                 true, true, true, "app_icon");
    }
    /// <summary>
    /// Runs only when started through StartCoroutine.
    /// </summary>
    IEnumerator waiter(float wait)
    {
        Debug.Log("1");
        Debug.Log("2");
        yield return new WaitForSeconds(wait);
        Notify();
    }
    
}
