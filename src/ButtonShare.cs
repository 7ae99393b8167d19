/*
 * Shares a screenshot together with the best score. Pressing down renders the cameras to fileName
 * in the temporary cache, and the click that follows hands that file and the text to the native
 * share UI.
 */
using UnityEngine;

public class ButtonShare : MonoBehaviour
{
    private string fileName = "screenshot.png";

    void OnPress(bool isDown)
    {
        if(!isDown) return;

        Destroy(GameManager.Instance.CapturePicture(fileName, GameManager.Instance.cameras));
    }

    void OnClick()
    {
        string imageFilePath = Application.temporaryCachePath + "/" + fileName;

        int bestScore = PlayerPrefs.GetInt(SHConstant.kBestScore);
        string description = string.Format(SHConstant.shareDescription, bestScore);
        DDShare.ShowNativeShareUI(description, imageFilePath);

    }
}
