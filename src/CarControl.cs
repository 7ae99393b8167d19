/*
 * Drives one car along the shared closed track that GameManager builds. Each frame carPos grows by
 * the shared speed, and SetCarPos walks the segments to place and aim the car, then shifts it
 * sideways into its lane. GameManager broadcasts CarReset and both change-track messages to every
 * car under carRoot, and each car acts only on the one matching its carType. AI cars slide between
 * lanes over several frames, while the player's car switches at once. A collision turns on physics
 * and sets isCrash, which freezes movement and lets GameManager end the round.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarControl : MonoBehaviour
{
    /// <summary>
    /// Taken from the scene at Start and restored by CarReset.
    /// </summary>
    private int startPointIndex;
    private float startCarPos;
    private TrackType startTrackType;

    /// <summary>
    /// Index of the track point where the current segment starts; carPos is the distance already
    /// covered along that segment.
    /// </summary>
    public int pointIndex;
    /// <summary>
    /// pointIndex as it was before this frame's move; GameManager compares the two to see which
    /// points the AI car passed.
    /// </summary>
    public int pointIndexLast;
    public float carPos;
    public ClockWise carDirection;
    public CarType carType;
    public TrackType trackType;
    /// <summary>
    /// Lane the AI car is sliding toward; trackType changes only once the slide is done.
    /// </summary>
    private TrackType targetTrackType;

    private List<Vector3> track;
    private Vector3 direction;
    /// <summary>
    /// Extra sideways shift during an AI lane slide, moving from 0 toward -4 or +4.
    /// </summary>
    private float offsetX;

    

	void Start ()
    {
        this.startPointIndex = this.pointIndex;
        this.startCarPos = this.carPos;
        this.startTrackType = this.trackType;
        this.targetTrackType = this.trackType;
        this.track = GameManager.Instance.track;
        this.SetCarPos();
        // Matches pointIndex, so GameManager sees no point passed before the first move.
        this.pointIndexLast = this.pointIndex;
	}

    [HideInInspector]
    public bool isCrash;
    private void CarReset()
    {
        this.pointIndex = this.startPointIndex;
        this.carPos = this.startCarPos;
        this.trackType = this.startTrackType;
        this.targetTrackType = this.startTrackType;
        
        // Gravity and velocities are cleared so the car leaves physics after a crash, and
        // SetCarPos places it again.
        this.rigidbody.useGravity = false;
        this.isCrash = false;
        this.rigidbody.velocity = Vector3.zero;
        this.rigidbody.angularVelocity = Vector3.zero;
        this.SetCarPos();
        this.pointIndexLast = this.pointIndex;
    }

    private void CarOperateChangeTrack()
    {
        if(this.carType != CarType.OPERATE) 
        {
            return;
        }

        if(this.trackType == TrackType.INSIDE) 
        {
            this.trackType = TrackType.OUTSIDE;
        }
        else
        {
            this.trackType = TrackType.INSIDE;
        }
    }

    private void CarAIChangeTrack()
    {
        if(this.carType != CarType.AI) 
        {
            return;
        }

        if(this.trackType == TrackType.INSIDE) 
        {
            this.targetTrackType = TrackType.OUTSIDE;
            // Each slide starts with no extra shift, measured from the lane the car is still in.
            this.offsetX = 0f;
        }
        else
        {
            this.targetTrackType = TrackType.INSIDE;
            this.offsetX = 0f;
        }
    }
    
    void Update ()
    {
        if(this.isCrash) return;

        // Cars stay in place during Prepare and CountDown.
        if(GameManager.Instance.gameState == GameState.Prepare
        || GameManager.Instance.gameState == GameState.CountDown) 
        {
            return;
        }

        this.SetCarPos();

        if(this.carType == CarType.AI)
        {
            // Slide speed is 10 units per second; at 60 fps that is about 0.17 per frame, so the
            // 4-unit shift takes 0.4 s.
            float offsetMax = 10 * Time.deltaTime;

            if(this.targetTrackType == TrackType.INSIDE && this.trackType != TrackType.INSIDE)
            {        
                this.offsetX -= (offsetMax);
                
                // The lane offsets are -2 and +2, so a shift of -4 from the outer lane lands on
                // the inner one. At that point the car takes the new lane, and later frames need
                // no extra shift.
                if(this.offsetX < -4f)
                {
                    this.offsetX = -4f;
                    this.trackType = this.targetTrackType;
                }

                // SetCarPos has just reset the position, so the whole shift is applied again each
                // frame. CW cars flip the sign, as they do for the lane offset.
                this.transform.Translate(this.carDirection == ClockWise.CW ? -this.offsetX : this.offsetX, 0, 0, Space.Self);
            }
            else if(this.targetTrackType == TrackType.OUTSIDE && this.trackType != TrackType.OUTSIDE)
            {        
                this.offsetX += (offsetMax);

                if(this.offsetX > 4f)
                {
                    this.offsetX = 4f;
                    this.trackType = this.targetTrackType;
                }

                this.transform.Translate(this.carDirection == ClockWise.CW ? -this.offsetX : this.offsetX, 0, 0, Space.Self);
            }
        }
    }
    
    
    private void SetCarPos()
    {
        // Recorded before any step, so it holds the index this frame started from.
        this.pointIndexLast = this.pointIndex;

        this.carPos += Time.deltaTime * GameManager.Instance.currentCarSpeed;

        // CCW walks up the point list. The last point repeats the first, so index Count-1 is
        // treated as 0.
        if(this.carDirection == ClockWise.CCW)
        {
            if(this.pointIndex == this.track.Count - 1)
            {
                this.pointIndex = 0;
            }

            float segmentEnd = 0;
            // Adds segment lengths until they reach carPos. With 10-unit segments and carPos 25,
            // the ends at 10 and 20 are passed and the third segment ends at 30; ratio is 1 - 5/10
            // = 0.5, and carPos becomes 5, the distance into that segment.
            while(true)
            {
                Vector3 dir = this.track[this.pointIndex+1] - this.track[this.pointIndex];
                float distance = dir.magnitude;
                segmentEnd += distance;

                if(segmentEnd < this.carPos)
                {
                    this.pointIndex++;
                    if(this.pointIndex == this.track.Count - 1)
                    {
                        this.pointIndex = 0;
                    }
                }
                else
                {
                    dir = dir.normalized;
                    float ratio = 1 - (segmentEnd - this.carPos)/distance;
                    this.carPos = distance * ratio;
                    this.transform.position = this.track[this.pointIndex] + dir * this.carPos;
                    this.transform.LookAt(this.transform.position + dir);
                    this.direction = dir;
                    break;
                }
            }
        }
        else
        {
            // CW walks down the list toward pointIndex-1; index 0 becomes Count-1, which is the
            // same position.
            if(this.pointIndex == 0)
            {
                this.pointIndex = this.track.Count - 1;
            }

            float segmentEnd = 0;
            while(true)
            {
                Vector3 dir = this.track[this.pointIndex-1] - this.track[this.pointIndex];
                float distance = dir.magnitude;
                segmentEnd += distance;

                if(segmentEnd < this.carPos)
                {
                    this.pointIndex--;
                    if(this.pointIndex == 0)
                    {
                        this.pointIndex = this.track.Count - 1;
                    }
                }
                else
                {
                    dir = dir.normalized;
                    float ratio = 1 - (segmentEnd - this.carPos)/distance;
                    this.carPos = distance * ratio;
                    this.transform.position = this.track[this.pointIndex] + dir * this.carPos;
                    this.transform.LookAt(this.transform.position + dir);
                    this.direction = dir;
                    break;
                }
            }
        }
        
        // Lane offset along the car's local x: INSIDE is -2 and OUTSIDE is +2, both negated for CW
        // cars, whose heading is reversed.
        float offset = 0f;
        if(this.trackType == TrackType.INSIDE)
        {
            offset = -2f;
        }
        else if(this.trackType == TrackType.OUTSIDE)
        {
            offset = 2f;
        }

        if(this.carDirection == ClockWise.CW)
        {
            offset *= (-1);
        }

        this.transform.Translate(offset, 0, 0, Space.Self);
    }
    
    
    void OnCollisionEnter(Collision c)
    {
        // Only the first contact counts until CarReset clears isCrash.
        if(this.isCrash) return;

        this.isCrash = true;
        // Pushes the car on along its last heading at 5% of the base speed, e.g. 5 units per
        // second for speed 100, and lets gravity act.
        this.rigidbody.velocity = this.direction * GameManager.Instance.originCarSpeed * 0.05f;
        this.rigidbody.useGravity = true;
    }
}
