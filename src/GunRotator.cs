/*
 * Spins the object it is attached to around its vertical axis until the first touch drag; after
 * that, horizontal finger movement turns it and the automatic spin stays off.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunRotator : MonoBehaviour {

    public bool isRotation;
	// Use this for initialization
	void Start () {

        isRotation = true;
	}
	
	// Update is called once per frame
	void Update () {

        if(isRotation)
        {
            // -90 times 2 gives 180 degrees per second, kept frame-rate independent by deltaTime.
            transform.Rotate(new Vector3(0, -90, 0) * Time.deltaTime * 2);
        }

        if(Input.touchCount>0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                isRotation = false;
                float X = Input.GetTouch(0).deltaPosition.x;
                // Example: a 10 pixel drag to the right turns it 15 degrees the other way around
                // world up.
                transform.Rotate(0, X * -1.5f, 0, Space.World);
            }
        }
	}
}
