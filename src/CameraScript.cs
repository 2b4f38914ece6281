/*
 * Makes the camera follow the piglet only past a screen threshold: each frame, on each axis, if
 * the piglet is beyond half the screen plus the limit's screen offset, the camera moves by the
 * piglet's movement since the last frame; otherwise it snaps back to its start coordinate.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
    public Vector3 limit;
    Vector3 pigletbase;
    Vector3 original;
    GameObject piglet;
    Camera cameraMain;

    // Use this for initialization
    void Start() {
        piglet = GameObject.FindGameObjectWithTag("Piglet");
        cameraMain = GetComponent<Camera>();
        original = transform.position;
        pigletbase = piglet.transform.position;
        limit = cameraMain.ScreenToWorldPoint(new Vector3(0, 0, 0));
    }

    void Update()
    {
        Vector3 screenLimit = cameraMain.WorldToScreenPoint(limit);
        Vector3 pig = piglet.transform.position;
        Vector3 pigScreen = cameraMain.WorldToScreenPoint(pig);
        if    (pigScreen.x > Screen.width/2 + screenLimit.x)
        {
            float diffX = pig.x - pigletbase.x;
            transform.Translate(diffX, 0, 0);
        }
        else
            transform.Translate(original.x - transform.position.x, 0, 0);
        if (pigScreen.y > Screen.height/ 2 + screenLimit.y)
        {
            float diffY = pig.y - pigletbase.y;
            transform.Translate(0, diffY, 0);
        }
        else
            transform.Translate(0, original.y - transform.position.y, 0);
        // Saved so that next frame's difference covers one frame of movement; a piglet going from
        // x 4.0 to 4.3 moves the camera 0.3.
        pigletbase = pig;
    }
}
