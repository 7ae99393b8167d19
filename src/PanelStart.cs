/*
 * Shows the stored best score whenever the start panel becomes active.
 */
using UnityEngine;

public class PanelStart : MonoBehaviour
{
    public UILabel bestScore;

    void OnEnable()
    {
        this.bestScore.text = "" + PlayerPrefs.GetInt(SHConstant.kBestScore);
    }
}
