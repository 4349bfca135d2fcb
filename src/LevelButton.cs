/*
 * Sets up one level-select button from the level number in its GameObject name and from saved
 * PlayerPrefs entries, showing the lock and up to three stars. When clicked, it starts that level
 * through the GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {

    int levelNumber;
    public Text levelNumberText;
    public GameObject lockImage;
    public int lockStatus;
    public int stars;
    public int seasonNumber;
    public GameObject[] starsSprites;

    void Start()
    {


        levelNumber = int.Parse(gameObject.name);
        // Keys join season and level as text, so season 2 level 5 reads "25stars" and "25lock";
        // missing keys default to 0, which shows no stars and a locked button.
        stars = PlayerPrefs.GetInt(seasonNumber.ToString() + levelNumber.ToString() + "stars", 0);

        lockStatus = PlayerPrefs.GetInt(seasonNumber.ToString() + levelNumber.ToString() + "lock", 0);

        // Level 1 skips this block, so it keeps whatever text, lock image and interactability the
        // scene gives it.
        if (levelNumber != 1)
        {
            if (lockStatus == 1)
            {
                levelNumberText.text = levelNumber.ToString();
                lockImage.SetActive(false);
                GetComponent<Button>().interactable = true;
            }
            else
            {
                levelNumberText.text = string.Empty;
                lockImage.SetActive(true);
                GetComponent<Button>().interactable = false;
            }
        }

        setStars(stars);

    }


    /// <summary>
    /// Values 1 to 3 only switch stars on and never off; any other value, including 0, hides all
    /// three, so starsSprites needs at least three entries.
    /// </summary>
    public void setStars(int numOfStars)
    {
        if(numOfStars == 1)
        {
            starsSprites[0].SetActive(true);
        }
        else if(numOfStars==2)
        {
            starsSprites[0].SetActive(true);
            starsSprites[1].SetActive(true);
        }
        else if(numOfStars == 3)
        {
            starsSprites[0].SetActive(true);
            starsSprites[1].SetActive(true);
            starsSprites[2].SetActive(true);
        }
        else
        {
            starsSprites[0].SetActive(false);
            starsSprites[1].SetActive(false);
            starsSprites[2].SetActive(false);
        }

    }


    public void loadLevel()
    {
        GameManager _GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        _GM.StartGamePlay(levelNumber, seasonNumber);
    }
}
