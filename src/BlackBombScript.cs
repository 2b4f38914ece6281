/*
 * On first contact with anything not tagged Flying, the bomb freezes, turns on its point effector
 * at force 100 to push nearby bodies away, and removes itself 0.15 seconds later.
 */
using UnityEngine;

public class BlackBombScript : MonoBehaviour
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

    void Explode()
    {
            rb.constraints = RigidbodyConstraints2D.FreezeAll;
            pe.enabled = true;
            pe.forceMagnitude = 100;
            // The clip plays from a separate object because the bomb and its own AudioSource are
            // gone after 0.15 seconds; that object lasts 2 seconds.
            var soundObject = new GameObject();
            var sound = soundObject.AddComponent<AudioSource>();
            sound.clip = bombSound.clip;
            sound.Play();
            Destroy(gameObject,0.15f);
            Destroy(soundObject, 2f); 
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // The effector is on once the bomb has exploded, so a later contact explodes it no more.
        if (coll.gameObject.tag != "Flying" && !pe.enabled)
            Explode();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
    }
}
