/*
 * Runs the countdown each time the game panel is shown, then starts play by setting Playing and
 * making the first AI lane-change plan.
 */
using UnityEngine;

public class PanelGame : MonoBehaviour
{

    public GameObject scoreBar;
    public UILabel score;
    public UILabel countDown;
    private float timeCount;
    private bool isInCountDown = true;

    void OnEnable()
    {
        this.score.text = "" + GameManager.Instance.currentScore;
        this.scoreBar.SetActive(false);
        this.timeCount = 4;
        this.isInCountDown = true;
        this.countDown.gameObject.SetActive(true);
    }
	
	// Update is called once per frame
	void Update ()
	{
        if(!this.isInCountDown) return;

        // Counts down from 4 at double speed, so the label shows 3, 2, 1 and play begins after 1.5
        // seconds.
        this.timeCount -= Time.deltaTime * 2;
        this.countDown.text = "" + (int)this.timeCount;
        if(this.timeCount < 1)
        {
            this.isInCountDown = false;
            this.countDown.gameObject.SetActive(false);
            this.scoreBar.SetActive(true);

            GameManager.Instance.gameState = GameState.Playing;
            GameManager.Instance.SetCarAIChangeTrackInfo();
        }
	}
}
