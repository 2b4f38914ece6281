/*
 * An owl carries a bomb and drops it when the piglet passes beneath it: each frame it checks
 * whether the bomb's x lies between the piglet's previous and current x while the bomb is above
 * the piglet. A drop makes the bomb's body dynamic and hides the wing; the wing returns after 0.5
 * seconds, and after 15 seconds a new bomb is spawned.
 */
using UnityEngine;

public class OwlScript : MonoBehaviour
{
    public GameObject wing;
    public GameObject bomb;
    GameObject player;
    Vector3 bombPos;
    Vector3 startPos;
    Vector3 lastPos;
    float timeStart;
    bool hasBomb;
    int bombType;
    // Use this for initialization
    void Start()
    {
        hasBomb = true;
        bombType = 0;
        bombPos = bomb.transform.position;
        player = GameObject.FindGameObjectWithTag("Piglet");
        startPos = player.transform.position;
        lastPos = startPos;
    }

    void DropBomb()
   {
        timeStart = Time.time;
        wing.SetActive(false);
        bomb.GetComponent<Rigidbody2D>().isKinematic = false;
        hasBomb = false;
    }

    void ResetBomb()
    {
        hasBomb = true;
        // The cycle runs 1, 2, 0, so every third new bomb is white and placed 0.6 higher; the
        // others are black.
        bombType = (bombType + 1) % 3;
        if (bombType == 2)
        {
            bomb = (GameObject)Instantiate(Resources.Load("WhiteBomb"));
            bomb.transform.Translate(transform.position);
            bomb.transform.SetParent(transform);
            bomb.transform.position = bombPos + new Vector3(0,0.6f,0);
        }
        else
        {
            bomb = (GameObject)Instantiate(Resources.Load("BlackBomb"));
            bomb.transform.Translate(transform.position);
            bomb.transform.SetParent(transform);
            bomb.transform.position = bombPos;
        }
    }
   
    // Update is called once per frame
    void Update()
    {
        //if bomb has been destroyed
        if (hasBomb && bomb == null)
        {
            // A bomb destroyed while still held is treated like a drop, so the 15-second respawn
            // timer starts.
            hasBomb = false;
            timeStart = Time.time;
        }
        else {        // check to see if the piglet has passed beneath the bomb
            // Reaching here with hasBomb set means bomb is not null.
            if (hasBomb && bomb.transform.position.y > player.transform.position.y)
            {
                // The under-2-units check ignores a one-frame jump, such as PigletScript.Reset
                // moving the piglet back to its start.
                if (((bomb.transform.position.x < player.transform.position.x && bomb.transform.position.x >= lastPos.x) || (bomb.transform.position.x > player.transform.position.x && bomb.transform.position.x <= lastPos.x))
                    && Vector3.Magnitude(player.transform.position - lastPos) < 2)
                {
                    DropBomb();
                    lastPos = player.transform.position;
                    return;
                }
            }
            //if already dropped bomb and 15 seconds has passed
            if (!hasBomb && Time.time - timeStart > 15)
                ResetBomb();
            else if (!hasBomb && Time.time - timeStart > 0.5)
                wing.SetActive(true);
        }
        lastPos = player.transform.position;
    }
}
