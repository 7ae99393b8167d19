/*
 * End screen. Each time it is shown, it fills in this round's score and the stored best. Without
 * native sharing, the share button is hidden and OK moves to the centre.
 */
using UnityEngine;

public class PanelEnd : MonoBehaviour
{
    public UILabel score;
    public UILabel bestScore;
    public GameObject buttonOK;
    public GameObject buttonShare;

    // Use this for initialization
    void Start ()
    {
        if(!DDShare.IsSupportNativeShare())
        {
            this.buttonShare.SetActive(false);
            Vector3 pos = this.buttonOK.transform.localPosition;
            pos.x = 0;
            this.buttonOK.transform.localPosition = pos;
        }
	}

    void OnEnable()
    {
        this.score.text = "" + GameManager.Instance.currentScore;
        this.bestScore.text = "" + PlayerPrefs.GetInt(SHConstant.kBestScore);
    }
}
