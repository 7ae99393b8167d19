using UnityEngine;

/// <summary>
/// Has no behaviour; serves only as a component on an object.
/// </summary>
public class ButtonSound : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
	
	}
	
    // Update is called once per frame
    void Update ()
    {
	
	}
}
