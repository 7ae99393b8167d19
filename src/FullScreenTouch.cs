/*
 * Each screen press asks GameManager to move the player's car to the other lane.
 */
using UnityEngine;

public class FullScreenTouch : MonoBehaviour
{
 
    void OnPress(bool isDown)
    {
        if(!isDown) return;

        GameManager.Instance.CarOperateChangeTrack();
    }
}
