using UnityEngine;

public class SpinnerScript : MonoBehaviour
{
    // Use this for initialization
    void Start() { }

    // Update is called once per frame
    void Update()
    {
        // Rotates a fixed 5 degrees per frame, so the spin speed depends on frame rate.
        transform.Rotate(0, 0, 5);
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        // The extra distance check means only contact near the spinner's centre triggers a reset,
        // not the whole trigger area.
        if (coll.gameObject.tag == "Piglet" && Vector3.Magnitude(coll.gameObject.transform.position - transform.position) < 2f)
        {
            PigletScript ps = coll.gameObject.GetComponent<PigletScript>();
            ps.InvokeReset();
        }
    }
}
