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

    /// <summary>
    /// The effector first pulls bodies in (−200) for 0.15 s, then pushes them out (500) for 0.15 s
    /// before the bomb is removed.
    /// </summary>
    IEnumerator Explode()
    {
        pe.enabled = true;
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
        pe.forceMagnitude = -200;
        yield return new WaitForSeconds(.15f);
        pe.forceMagnitude = 500;
        yield return new WaitForSeconds(.15f);
        var n = Instantiate(new GameObject());
        var newA = n.AddComponent<AudioSource>();
        newA.clip = bombSound.clip;
        newA.Play();
        Destroy(newA, 2f);
        Destroy(gameObject);
        yield return null;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Every non-flying contact starts a new coroutine, so one bomb can run several overlapping
        // explosions.
        if (coll.gameObject.tag != "Flying")
            StartCoroutine("Explode");
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
    }
}
