/*
 * Opens the platform leaderboard on click, and signs the player in first if needed. Awake starts a
 * sign-in with no callback, and Start disables buttonScore.
 */
using UnityEngine;

public class ButtonLeaderboard : MonoBehaviour
{
	void Awake()
    {
        Social.localUser.Authenticate(null);
    }

    // Use this for initialization
    void Start ()
    {
        buttonScore.isEnabled = false;
	}

    private bool isClick;
    /// <summary>
    /// Raises the click event.
    /// </summary>
    void OnClick ()
    {
        if(Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            // Set before the sign-in call. The first successful callback clears it and opens the
            // UI, so several clicks made while waiting open the UI only once.
            this.isClick = true;
           
            Social.localUser.Authenticate( (bool success) => {
                if(success && isClick) {
                    isClick = false;
                    Social.ShowLeaderboardUI();
                }});
        }
		                
	}

    public UIImageButton buttonScore;
}
