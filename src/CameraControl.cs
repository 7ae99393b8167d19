/*
 * Aims the camera at target and places it on that line, scaled to the screen aspect. The new
 * distance is the old distance × 1.5 / aspect, so 16:9 gives about 0.84 of it.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public Transform target;
    private float targetSize = 106f;

    // Use this for initialization
    void Start ()
    {
        transform.LookAt(target);

        float ratio = targetSize / Vector3.Distance(transform.position, target.position);
        ratio *= (float)Screen.width / Screen.height / 1.5f;
        float distance = targetSize / ratio;

		transform.position = target.position;
        transform.Translate(0, 0, -distance, Space.Self);
	}
}
