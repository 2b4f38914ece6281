using UnityEngine;

/// <summary>
/// Has no behaviour; it only tags an object with this component.
/// </summary>
public class BombScript : MonoBehaviour
{
    // Use this for initialization
    void Start() { }

    // Update is called once per frame
    void Update() { }
}
