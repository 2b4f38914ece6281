/*
 * Turns the cannon toward the mouse while the child piglet is neither shot nor paused, clamping
 * the aim between level and 50 degrees, and keeps its start pose so PigletScript can restore it
 * through Reset.
 */
using UnityEngine;

public class CannonScript : MonoBehaviour
{
    public Vector3 originalPos;
    public Quaternion originalRot;
    PigletScript ps;
    AudioSource shootSound;

    // Use this for initialization

    void Start() {
        shootSound = GetComponent<AudioSource>();
        ps = GetComponentInChildren<PigletScript>();
        originalPos = transform.position;
        originalRot = transform.rotation;
    }

    public void Reset()
    {
        transform.rotation = originalRot;
        transform.position = originalPos;
    }

    // Update is called once per frame
    void Update()
    {
        if (!ps.shot && !ps.paused)
        {
            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f);
            Vector3 dir = Camera.main.ScreenToWorldPoint(mousePos) - transform.position;
            Quaternion rot = Quaternion.LookRotation(dir);
            // rX is the upward pitch toward the mouse: a mouse 30 degrees above gives rX 30, a
            // mouse below wraps past 180 and levels the cannon, and rY above 269 means the mouse
            // is to the left, which also clamps to 50.
            float rX = 360f - rot.eulerAngles.x;
            float rY = rot.eulerAngles.y;
            if (rX > 180f)
                this.transform.rotation = Quaternion.Euler(0, 0, 0);
            else if (rX > 50f || (rX > 0 && rY > 269f))
                this.transform.rotation = Quaternion.Euler(0, 0, 50f);
            else
                this.transform.rotation = new Quaternion(0f, 0f, rot.z, rot.w);
        }
    }

    public void PlaySound() { //Called from PigletScript after it has been shot
        shootSound.Play();
    }
}
