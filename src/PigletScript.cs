/*
 * Fires the piglet from the cannon on a mouse click and puts both back once the shot is over. A
 * click while neither shot nor paused unfreezes the body and pushes it toward the mouse; after 100
 * frames, Update resets when the piglet has almost stopped or fallen past x -10 or y -20.
 */
using UnityEngine;

public class PigletScript : MonoBehaviour
{
    CannonScript cannon;
    Rigidbody2D rb;
    bool resetting;
    public bool shot, paused;
    public Vector3 originalPos;
    public Quaternion originalRot;
    public int frames;
    float timeHeld;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        GameObject cannonWheel = GameObject.FindGameObjectWithTag("Cannon");
        cannon = cannonWheel.GetComponent<CannonScript>();
        originalPos = transform.position;
        originalRot = transform.rotation;
        paused = false;
        shot = false;
        timeHeld = 0;
    }

    public void InvokeReset()
    {
        // The flag keeps repeated calls, such as SpinnerScript's on every frame of contact, from
        // stacking more than one delayed Reset.
        if (!resetting)
        {
            Invoke("Reset", 2f);
            resetting = true;
        }
    }

    void Reset()
    {
        cannon.Reset();
        shot = false;
        rb.isKinematic = true;
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
        rb.velocity = Vector3.zero;
        rb.angularVelocity = 0f;
        transform.position = originalPos;
        transform.rotation = originalRot;
        resetting = false;
    }

    // Update is called once per frame
    void Update()
    {
        bool mouseDown = Input.GetMouseButtonDown(0);

        //When Mouse is pressed
        if (mouseDown && !shot && !paused)
        {
            cannon.PlaySound();
            shot = true;
            frames = 0;
            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f);
            Vector3 dir = Camera.main.ScreenToWorldPoint(mousePos) - transform.position;
            rb.constraints = RigidbodyConstraints2D.None;
            rb.isKinematic = false;
            // The force is 150 times the offset to the mouse; 3 right and 2 up gives (450, 300).
            rb.AddForce(new Vector2(dir.x * 150, dir.y * 150));
        }
        else if (shot && frames > 100)
        {
            // Waiting 100 frames lets the launch force take effect before the low-velocity test
            // runs.
            if (rb.velocity.magnitude < 0.001 || transform.position.x < -10 || transform.position.y < -20)
                Reset();
        }
        frames++;
    }
}
