using UnityEngine;

/// <summary>
/// Button that starts the countdown.
/// </summary>
public class StartGame : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
	
	}
	
    // Update is called once per frame
    void Update ()
    {
	
	}

    /// <summary>
    /// Raises the click event.
    /// </summary>
    void OnClick ()
    {
        GameManager.Instance.StartGame();
	}
}
