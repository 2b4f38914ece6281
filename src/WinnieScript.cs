/*
 * On the first hit by the piglet, adds 1000 points, refreshes the score text and opens the
 * level-end menu; hasBeenHit stops later contacts from scoring again.
 */
using UnityEngine;

public class WinnieScript : MonoBehaviour
{
    ScoreManager scoreManager;
    bool hasBeenHit;
	// Use this for initialization
	void Start ()
    {
        scoreManager = GameObject.FindGameObjectWithTag("Score Manager").GetComponent<ScoreManager>();
        hasBeenHit = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Piglet" && !hasBeenHit)
        {
            scoreManager.score += 1000;
            hasBeenHit = true;
            scoreManager.UpdateUI();
            scoreManager.EndLevel();
        }
    }
}
