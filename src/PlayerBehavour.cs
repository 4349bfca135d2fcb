/*
 * Drives the archer. Update aims a ray while the zoom camera is active, and releasing Z or the
 * on-screen button fires. The fired arrow is cloned and tweened to the stored hit point under
 * near-zero time scale while a follow camera tracks it. On arrival, resetTimeScale scores the shot
 * or reports a miss by tag, ramps time back, and ResetView restores the cameras and either draws
 * the next arrow or ends the game.
 */
using UnityEngine;

public class PlayerBehavour : MonoBehaviour {


    [Space(12)]
    public GameObject[] BackBows;
    public GameObject[] BowsInHand,ArrowsToShow,ArrowsInLeftHand;

    public Transform ArrowInHand,BowInHand, BowOnBack;

    public CameraControll _CC;

    public Transform zoomCamPosition;

    public FollowCamera FollowCam;

    public GameManager _GM;
    public SoundManager _SM;

    public GameObject pauseButton;
    

    private Animator thisAnimator;

    private GameObject throwArrow;

    private bool haveArrow;

    private Transform hitObject;

    /// <summary>
    /// Update writes this each aiming frame and Recoil and resetTimeScale read it later, so landing
    /// uses the last ray cast before the shot.
    /// </summary>
    private RaycastHit hit;
    private int multiplier;
    private int playerArrow, playerBow;
    
    public float forceMultiplayer = 50;


    Rect _rect = new Rect(Screen.width * 0.2f, 0, Screen.width * 0.6f, Screen.height);

    private int releaseCounter = 1;
    /// <summary>
    /// The saved bow index serves both bow arrays and the saved arrow index both arrow arrays, so
    /// each pair must be ordered alike.
    /// </summary>
    public void setupArrowsAndBows()
    {
        playerArrow = PlayerPrefs.GetInt("PlayerArrow", 0);
        playerBow = PlayerPrefs.GetInt("PlayerBow", 0);
            disableObject(BackBows, playerBow);
            disableObject(BowsInHand, playerBow);
            disableObject(ArrowsToShow, playerArrow);
            disableObject(ArrowsInLeftHand, playerArrow);
    }

    /// <summary>
    /// Hides every entry, then shows only objs[indexToActive]; -1 leaves all hidden, and the index
    /// must be below objs.Length.
    /// </summary>
    void disableObject(GameObject[] objs,int indexToActive)
    {
        for (int t = 0; t < objs.Length; t++)
        {
            objs[t].SetActive(false);
        }

        if (indexToActive > -1)
        {
            objs[indexToActive].SetActive(true);
        }
    }
	// Use this for initialization
	void Start () {

        thisAnimator = gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

        if (_CC.isZoomView && !_GM.isPaused)
        {
            // Wind bends the aim along world z: a windSpeed of 9 adds 9/45 = 0.2 to the forward
            // direction. Rays reach 100 units.
            if (Physics.Raycast(leftHandArrow.position, leftHandArrow.forward +new Vector3(0,0,_GM.windSpeed/45), out hit, 100))
            {
                Debug.DrawLine(leftHandArrow.position, hit.point, Color.red);
            }
            
            
            if (Input.GetKeyUp(KeyCode.Z))
            {
                Recoil(hit);
            }
        }        


        
	}

    public void DrawBow()
    {
        thisAnimator.Play("DrawBow");
    }

    public void RecoilOnButtonClick()
    {
        if (_CC.isZoomView && !_GM.isPaused)
        {
            Recoil(hit);
        }
    }
    public void Recoil(RaycastHit hit)
    {
        pauseButton.SetActive(false);
        _GM.arrowsCount --;
        _GM.ArrowsCountText.text = _GM.arrowsCount.ToString();

        _CC.isZoomView = false;

        thisAnimator.Play("Recoil");

        throwArrow = Instantiate(leftHandArrow.gameObject, leftHandArrow.position, leftHandArrow.rotation);

        throwArrow.tag = "Arrow";

        throwArrow.transform.localScale = new Vector3(.4f, .4f, .4f);

        transform.parent = null;

        _SM.PlayArrowRelease();
        _SM.PlaySlowMotionEffect();
        // The tween ignores time scale, so the arrow takes 3 real seconds to reach hit.point even
        // with Time.timeScale at .001; its oncomplete calls resetTimeScale on this object.
        iTween.MoveTo(throwArrow, iTween.Hash("position", hit.point, "time", 3f,
            "easetype", iTween.EaseType.easeInQuint, "oncomplete", "resetTimeScale", "oncompletetarget", gameObject, "ignoretimescale", true));


        // Spins the clone's child at the equipped arrow index by a random amount over 2.95 real
        // seconds.
        iTween.RotateBy(throwArrow.transform.GetChild(playerArrow).gameObject, iTween.Hash("z", Random.Range(.5f, 2.5f), "time", 2.95f, "easetype", iTween.EaseType.easeInQuint, "ignoretimescale", true));
        Time.timeScale = .001f;

        // releaseCounter starts at 1 and rises before the test, so the 3rd, 7th, 11th shot and so
        // on enable the first child of the clone's "GameObject" child.
        releaseCounter++;
        if (releaseCounter % 4 == 0)
        {
            throwArrow.transform.Find("GameObject").GetChild(0).gameObject.SetActive(true);            
        }
        leftHandArrow.gameObject.SetActive(false);
        _CC.gameObject.SetActive(false);
        FollowCam.gameObject.SetActive(true);
        FollowCam.followObject = throwArrow.transform;
        FollowCam.Follow();
        FollowCam.isCamActive = true;
    }

    void resetTimeScale()
    {

        if (hit.transform.tag == "Hitable")
        {
            _SM.PlayArrowHitSandBag();
            // Parenting the arrow to the target keeps it stuck there if the target moves.
            throwArrow.transform.parent = hit.transform;
            hit.transform.GetComponent<HitableObjects>().CalculateScore(hit);

            // timeScaleCallBacl sets Time.timeScale on each tween update, climbing from .001 to 1
            // over one real second before ResetView runs.
            iTween.ValueTo(gameObject, iTween.Hash("from", .001, "to", 1f, "time", 1f, "ignoretimescale", true, "easetype", iTween.EaseType.linear, "onupdate", "timeScaleCallBacl", "oncomplete", "ResetView", "oncompletetarget", gameObject));

        }
        else if (hit.transform.tag == "Wood" || hit.transform.tag == "Terrain")
        {

            iTween.ValueTo(gameObject, iTween.Hash("from", .001, "to", 1f, "time", 1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "onupdate", "timeScaleCallBacl", "oncomplete", "ResetView", "oncompletetarget", gameObject));

            _SM.PlayArrowHitWood();
            _GM.MissNotifier();
        }
        else
        {
            _GM.MissNotifier();
            // MissTrigger, or any other tag: resets at once and removes the arrow, with no
            // slow-motion ramp.
            ResetView();
            Destroy(throwArrow);
        }
    }



    public void timeScaleCallBacl(float time)
    {
        Time.timeScale = time;
    }
    /// <summary>
    /// Draws the next arrow while arrows remain during gameplay, calls GameOver at exactly zero,
    /// and does neither outside gameplay.
    /// </summary>
    public void ResetView()
    {
        pauseButton.SetActive(true);


        _GM.newRandomWindSpeed();
        Time.timeScale = 1f;

        _CC.resetPos();
        FollowCam.isCamActive = false;
        FollowCam.gameObject.SetActive(false);


        _CC.gameObject.SetActive(true);

        if (_GM.arrowsCount > 0 && _GM.isGamePlay)
        {
            DrawArrow();
        }
        else if(_GM.arrowsCount==0 && _GM.isGamePlay)
        {
            gameOver();
        }
    }

    void gameOver()
    {
        _GM.GameOver();
    }

    public void DrawArrow()
    {
        thisAnimator.Play("DrawArrow");
    }

    public void disableBackBow()
    {
        BowInHand.gameObject.SetActive(true);
        BowOnBack.gameObject.SetActive(false);
    }

    public void showArrowInHand()
    {
        ArrowInHand.gameObject.SetActive(true);
    }

    public Transform leftHandArrow;
    /// <summary>
    /// Enables the zoom camera at zoomCamPosition and swaps the hand-held arrow for leftHandArrow,
    /// the object Update aims from and Recoil clones.
    /// </summary>
    public void changeArrowParent()
    {
        _CC.gameObject.SetActive(true);
        _CC.zoomToArrow(zoomCamPosition);
        leftHandArrow.gameObject.SetActive(true);
        ArrowInHand.gameObject.SetActive(false);
    }
}
