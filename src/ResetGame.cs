using UnityEngine;

/// <summary>
/// Button that sends the game back to the start panel.
/// </summary>
public class ResetGame : MonoBehaviour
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
        GameManager.Instance.ResetGame();
	}
}
