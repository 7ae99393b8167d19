/*
 * Runs the game round and owns the shared state. Awake builds the closed track from trackUp and
 * trackDown, and Update drives the states Prepare, CountDown, Playing, Crash and GameOver.
 * StartGame enters CountDown, PanelGame switches to Playing, a crash of the player's car leads to
 * Crash and one second later to GameOver, and ResetGame returns to Prepare. While playing, it
 * scores each pass of the player's car by AISetPoint, speeds the cars up and plans AI lane
 * changes. Car actions go out as broadcast messages to every CarControl under carRoot.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; CarControl.Start and the panels read it.
    /// </summary>
    public static GameManager Instance;
    
    public Track trackUp;
    public Track trackDown;
    [HideInInspector]
    public List<Vector3> track;

    public GameObject carRoot;
    public CarControl carAI;
    /// <summary>
    /// Both cars are checked against this point. The player's car scores on leaving its 10-unit
    /// radius, and the AI car gets new lane-change plans when it leaves.
    /// </summary>
    public Vector3 AISetPoint;
    public CarControl carOperate;

    private bool isInAISetZone;
    /// <summary>
    /// Previous-frame copies, so actions fire only on the frame a car leaves a zone.
    /// </summary>
    private bool isInAISetZoneLast;
    private bool isInScoreZone;
    private bool isInScoreZoneLast = false;
    
    /// <summary>
    /// Each plan, when armed, makes the AI car change lane once as it passes the stored point
    /// index.
    /// </summary>
    private bool isChangeTrackAtRightRound;
    private int rightChangeTrackPointIndex;
    private bool isChangeTrackAtLeftRound;
    private int leftChangeTrackPointIndex;
    
    [HideInInspector]
    public int currentScore;
    [HideInInspector]
    public GameState gameState;
    
    public GameObject panelStart;
    public GameObject panelGame;
    public GameObject panelEnd;
    public UILabel score;

    /// <summary>
    /// Seconds spent in Crash; zero marks the first Crash frame.
    /// </summary>
    private float timeCount;

    public AudioSource as_changeTrack;
    public AudioSource as_crash;
    public AudioSource as_score;

    public float originCarSpeed = 100;
    /// <summary>
    /// Shared car speed in units per second. It rises by 1% of originCarSpeed per point and is
    /// restored by ResetGame.
    /// </summary>
    public float currentCarSpeed = 100;

    public Camera[] cameras;

    
	void Awake ()
    {
        Application.targetFrameRate = 60;

        GameManager.Instance = this;
        this.track = new List<Vector3>();
        this.CreateTrack(this.trackUp, this.track);
        this.CreateTrack(this.trackDown, this.track);
        // Repeating the first point closes the loop; CarControl wraps at index Count-1 because of
        // it.
        this.track.Add(this.track[0]);
	}

    // Use this for initialization
    void Start ()
    {
	}
	
	void Update ()
    {
        this.DrawTrack(this.track);
        
        if(this.gameState == GameState.Playing)
        {
            this.PlayingGame();
        }
        else if(this.gameState == GameState.CountDown)
        {}
        else if(this.gameState == GameState.Crash)
        {
            // The crash sound plays once, on the first Crash frame, before timeCount grows.
            if(this.timeCount <= 0)
            {
                this.as_crash.Play();
            }
            
            this.timeCount += Time.deltaTime;
            
            // After more than one second in Crash the round ends. ResetGame zeroes timeCount, so
            // the next crash plays the sound again.
            if(this.timeCount > 1)
            {
                this.gameState = GameState.GameOver;
                this.OverGame();
            }
        }
    }
    
    
    private void PlayingGame()
    {
        // Scoring uses the frame in which the player's car leaves the 10-unit zone around
        // AISetPoint: inside on the last frame, outside now.
        if(Vector3.Distance(this.carOperate.transform.position, this.AISetPoint) < 10)
        {
            this.isInScoreZone = true;
        }
        else
        {
            this.isInScoreZone = false;
        }
        
        if(!this.isInScoreZone && this.isInScoreZoneLast)
        {
            this.currentScore++;
            this.score.text = "" + this.currentScore;
            // The best score is written and saved as soon as it is beaten, not at game end.
            if(this.currentScore > PlayerPrefs.GetInt(SHConstant.kBestScore))
            {
                PlayerPrefs.SetInt(SHConstant.kBestScore, this.currentScore);
                PlayerPrefs.Save();
            }
            
            this.as_score.Play();

            // With originCarSpeed 100, the speed goes 100, 101, 102 for the first points, and both
            // cars speed up since they share it.
            this.currentCarSpeed += this.originCarSpeed * 0.01f;
        }
        
        this.isInScoreZoneLast = this.isInScoreZone;
        
        
        
        if(Vector3.Distance(this.carAI.transform.position, this.AISetPoint) < 10)
        {
            this.isInAISetZone = true;
        }
        else
        {
            this.isInAISetZone = false;
        }
        
        if(!this.isInAISetZone && this.isInAISetZoneLast)
        {
            this.SetCarAIChangeTrackInfo();
        }
        
        this.isInAISetZoneLast = this.isInAISetZone;
        
        if(this.isChangeTrackAtRightRound)
        {
            // Fires on the frame the AI car's index rises past the planned point, e.g. last 4 and
            // now 5 with point 5. The flag is then cleared, so each plan fires once.
            if(this.rightChangeTrackPointIndex > this.carAI.pointIndexLast && this.rightChangeTrackPointIndex <= this.carAI.pointIndex)
            {
                this.CarAIChangeTrack();
                this.isChangeTrackAtRightRound = false;
            }
        }
        if(this.isChangeTrackAtLeftRound)
        {
            if(this.leftChangeTrackPointIndex > this.carAI.pointIndexLast && this.leftChangeTrackPointIndex <= this.carAI.pointIndex)
            {
                this.CarAIChangeTrack();
                this.isChangeTrackAtLeftRound = false;
            }
        }
        
        // Only the player's car's crash flag moves the game to Crash.
        if(this.carOperate.isCrash)
        {
            this.gameState = GameState.Crash;
        }
    }
    
    
    public void StartGame()
    {
        this.gameState = GameState.CountDown;
        this.panelStart.SetActive(false);
        this.panelGame.SetActive(true);
    }

    public void OverGame()
    {
        this.panelGame.SetActive(false);
        this.panelEnd.SetActive(true);

        SHUtility.AutoLoadInterstitial();

        int bestScore = PlayerPrefs.GetInt(SHConstant.kBestScore);
        SHUtility.SubmitGameCenter(bestScore);
    }
    
    public void ResetGame()
    {
        this.gameState = GameState.Prepare;
        this.timeCount = 0;
        this.currentScore = 0;
        this.currentCarSpeed = this.originCarSpeed;
        this.isInScoreZone = false;
        this.isInScoreZoneLast = false;
        this.panelEnd.SetActive(false);
        this.panelStart.SetActive(true);
        // Broadcast to every car, which puts each one back at its start point.
        this.CarReset();
    }
    
    public void SetCarAIChangeTrackInfo()
    {
        this.isChangeTrackAtRightRound = UnityEngine.Random.value < 0.5f;
        // Random.Range with ints excludes the upper bound, so the points are 2..14 and 32..46, and
        // each plan is armed with probability one half.
        this.rightChangeTrackPointIndex = UnityEngine.Random.Range(2, 15);
        this.isChangeTrackAtLeftRound = UnityEngine.Random.value < 0.5f;
        this.leftChangeTrackPointIndex = UnityEngine.Random.Range(32, 47);
    }
    
    
    /// <summary>
    /// Adds points every delta degrees from beginAngle, with the last point held at endAngle; a delta
    /// of zero or less goes straight to endAngle.
    /// </summary>
    private void CreateTrack(Track t, List<Vector3> list)
    {
        // Uses only the Track's position, so its rotation and scale do not shape the points. With
        // beginAngle 0, delta 12 and endAngle 360, the step that reaches 360 is added, and then
        // the clamped end adds 360 again.
        float angle = t.beginAngle;
        Vector3 pos = Vector3.zero;
        Vector3 center = t.transform.position;
        while(true)
        {
            bool isEnd = false;
            if(angle > t.endAngle || t.delta <= 0)
            {
                angle = t.endAngle;
                isEnd = true;
            }
            
            pos.x = Mathf.Cos(angle * Mathf.Deg2Rad) * t.radius;
            pos.z = Mathf.Sin(angle * Mathf.Deg2Rad) * t.radius;
            
            list.Add(center + pos);
            
            if(isEnd)
            {
                break;
            }
            angle += t.delta;
        }
    }
    
    private void DrawTrack(List<Vector3> list)
    {
        // Draws the loop as editor debug lines every frame.
        Vector3 from = list[0];
        Vector3 to = Vector3.zero;
        for(int i=1; i<list.Count; i++)
        {
            to = list[i];
            Debug.DrawLine(from, to);
            from = to;
        }
    }
    
    public void CarOperateChangeTrack()
    {
        // Presses outside Playing are ignored, so the countdown and end screens do not move the
        // car.
        if(this.gameState != GameState.Playing)
        {
            return;
        }
        this.carRoot.BroadcastMessage("CarOperateChangeTrack");
    }
    
    public void CarAIChangeTrack()
    {
        this.carRoot.BroadcastMessage("CarAIChangeTrack");
    }
    
    public void CarReset()
    {
        this.carRoot.BroadcastMessage("CarReset");
    }


    /// <summary>
    /// Renders all cameras into a texture of the design height keeping the screen aspect, e.g.
    /// 1920x1080 gives width about 1137.
    /// </summary>
    public Texture2D CapturePicture(string filename, Camera[] cameras)  
    {
        float width = Screen.width * (SHConstant.designHeight/Screen.height);
        Rect rect = new Rect(0, 0, width, SHConstant.designHeight);
        // The 32-bit depth buffer lets the cameras depth-test while rendering off-screen.
        RenderTexture renderT = new RenderTexture((int)rect.width, (int)rect.height, 32);
        // Each camera draws into the same texture in array order, with later ones on top.
        foreach(var c in cameras)
        {
            c.targetTexture = renderT;
            c.Render();       
        }
        // ReadPixels reads from the active render texture, so that texture must be set first.
        RenderTexture.active = renderT;
        Texture2D t = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        t.ReadPixels(rect, 0, 0);
        t.Apply();
        // Targets are cleared so the cameras draw to the screen again.
        foreach(var c in cameras)
        {
            c.targetTexture = null;
        }
        RenderTexture.active = null;
        Destroy(renderT);
        // The PNG goes to the temporary cache under filename, where ButtonShare reads it; the
        // caller owns the returned texture.
        byte[] bytes = t.EncodeToPNG();

        string filePath = Application.temporaryCachePath + "/" + filename;
        File.WriteAllBytes(filePath, bytes);
        Debug.Log(string.Format("file path: {0}",filePath));

        return t;
    }
}
