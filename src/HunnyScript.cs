/*
 * A honey pot that the piglet can break once for 100 points; contact with anything other than
 * ground or another pot releases its constraints so it can tumble.
 */
using UnityEngine;

public class HunnyScript : MonoBehaviour
{
    Rigidbody2D rb;
    Vector3 difference = new Vector3(-0.1734915f, -0.4103179f);
    ScoreManager scoreManager;
    bool alreadyHit;

    // Use this for initialization
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        alreadyHit = false;
        scoreManager = GameObject.FindGameObjectWithTag("Score Manager").GetComponent<ScoreManager>();
    }

    void BreakApart()
    {
        var shatteredPot = Instantiate(Resources.Load("Broken Hunny Pot"), transform.position + difference, transform.rotation) as GameObject;
        shatteredPot.GetComponent<AudioSource>().Play();
        Destroy(gameObject); //Destroy original pot
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Piglet" && !alreadyHit)
        {
            // Set before scoring because Destroy only takes effect at the end of the frame, so a
            // second contact in the same frame must not score again.
            alreadyHit = true;
            scoreManager.score += 100;
            scoreManager.UpdateUI();
            BreakApart();
        }
        else if (coll.gameObject.tag != "Ground" && coll.gameObject.tag != "Pot")
            rb.constraints = RigidbodyConstraints2D.None;
    }
}
