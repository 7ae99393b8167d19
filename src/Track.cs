/*
 * Describes one arc of the track. CreateTrack turns it into points every delta degrees from
 * beginAngle to endAngle, at radius around the object, and the gizmo draws the same arc in the
 * editor.
 */
using UnityEngine;

public class Track : MonoBehaviour
{
    public float beginAngle;
    public float radius = 1f;
    public float delta = 12f;
    public float endAngle = 360f;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        // Drawn in the object's space, so the gizmo follows its rotation and scale, which
        // CreateTrack does not apply.
        Gizmos.matrix = transform.localToWorldMatrix;
        
        float angle = this.beginAngle;
        Vector3 from = Vector3.zero;
        Vector3 to = Vector3.zero;

        from.x = Mathf.Cos(angle * Mathf.Deg2Rad) * this.radius;
        from.z = Mathf.Sin(angle * Mathf.Deg2Rad) * this.radius;
        angle += this.delta;
        while(true)
        {
            bool isEnd = false;
            // Overshooting clamps to endAngle for the last line. A delta of zero or less draws a
            // single line from beginAngle to endAngle.
            if(angle > this.endAngle || this.delta <= 0)
            {
                angle = this.endAngle;
                isEnd = true;
            }
            
            to.x = Mathf.Cos(angle * Mathf.Deg2Rad) * this.radius;
            to.z = Mathf.Sin(angle * Mathf.Deg2Rad) * this.radius;

            Gizmos.DrawLine(from, to);

            if(isEnd)
            {
               break; 
            }
            
            from = to;
            angle += this.delta;
        }
    }
}
