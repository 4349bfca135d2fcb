/*
 * Holds one level's settings, loads its saved stars and high score, and copies its rules into the
 * GameManager when the level is played. Start parses the GameObject's name as the level number, so
 * int.Parse throws for a name that is not an integer. Keys join the season and level numbers as
 * text, so season 1 level 12 reads "112stars", and each level adds its stars to
 * _GM.starsPlayerHas.
 */
using UnityEngine;

public class level : MonoBehaviour {

    public int levelNumber;
    public int seasonNumber;
    public int NumberOfArrows;
    public bool isWindActive;

    [Range(0.0f, 5.0f)]
    public float windSpeed;
    public GameObject TargetObjects;
    public int TargetScore;
    public int HighScore;
    public string Description;
    public int cashReward=250; //per level reward to the player on successing the level.
    public int Stars;

    public int DontMissRequired;
    public int BullsEyeRequired;

    public int lockStatus;
    GameManager _GM;
	// Use this for initialization
	void Start () {

       
        _GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        levelNumber = int.Parse( gameObject.name);
        Stars = PlayerPrefs.GetInt(seasonNumber + levelNumber.ToString() + "stars", 0);
        _GM.starsPlayerHas += Stars;
        HighScore = PlayerPrefs.GetInt(seasonNumber + levelNumber.ToString() + "highscore", 0);
    }

  
    public void LoadGameValues()
    {
        _GM.arrowsCount = NumberOfArrows;
        _GM.highScore = HighScore;
        _GM.targetScore = TargetScore;
		_GM.helpDescription = Description;
        _GM.BullsEye = BullsEyeRequired;
        _GM.dontMiss = DontMissRequired;

     // Spawns the level's targets at this object's position with the prefab's own rotation.
     Instantiate(TargetObjects, transform.position, TargetObjects.transform.rotation);
       
    }
}
