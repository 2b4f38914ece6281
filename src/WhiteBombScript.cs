/*
 * On first contact with anything not tagged Flying, the bomb freezes and runs a two-stage blast:
 * its point effector pulls bodies in at -200 for 0.15 seconds, then pushes them out at 500 for
 * 0.15 seconds, before the bomb removes itself.
 */
using UnityEngine;
using System.Collections;

public class WhiteBombScript : MonoBehaviour
{
    PointEffector2D pe;
    Rigidbody2D rb;
    AudioSource bombSound;

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        pe = gameObject.GetComponent<PointEffector2D>();
        bombSound = GetComponent<AudioSource>();
    }

    IEnumerator Explode()
    {
        pe.enabled = true;
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
        pe.forceMagnitude = -200;
        yield return new WaitForSeconds(.15f);
        pe.forceMagnitude = 500;
        yield return new WaitForSeconds(.15f);
        // A separate object plays the clip so it outlives the bomb; that object is removed after 2
        // seconds.
        var soundObject = new GameObject();
        var sound = soundObject.AddComponent<AudioSource>();
        sound.clip = bombSound.clip;
        sound.Play();
        Destroy(soundObject, 2f);
        Destroy(gameObject);
        yield return null;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // The effector is on once the explosion has started, so a later contact starts no second one.
        if (coll.gameObject.tag != "Flying" && !pe.enabled)
            StartCoroutine("Explode");
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
    }
}
