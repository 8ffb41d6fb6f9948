/*
 * Gives this object's material a random texture from the array on Awake.
 */
using UnityEngine;

public class RandomTexture : MonoBehaviour
{
    public Texture[] textures;

    private void Awake() { GetComponent<Renderer>().material.mainTexture = textures[Random.Range(0, textures.Length)]; }
}
