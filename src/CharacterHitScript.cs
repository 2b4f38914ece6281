/*
 * Plays this object's hit sound whenever an object tagged Piglet collides with it.
 */
using UnityEngine;

public class CharacterHitScript : MonoBehaviour
{
    AudioSource hitSound;

    // Use this for initialization
    void Start() { hitSound = GetComponent<AudioSource>(); }

    void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.CompareTag("Piglet"))
            hitSound.Play();
    }
}
