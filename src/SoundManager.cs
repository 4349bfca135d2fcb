/*
 * Plays the game's one-shot sound effects, keeps the persisted sound on/off setting, and runs the
 * menu shops for player characters, arrows and bows. Start reads the "SoundStatus" key into
 * soundStatus, which every effect method checks before playing, while music is silenced by muting
 * musicAudioSource instead. Each shop keeps a cursor index (currentPlayer, selectedArrow,
 * selectedBow), shows only the object at that index, and switches a button pair (index 0 buy,
 * index 1 select) from a PlayerPrefs unlock flag set to 1. Purchases take coins from the "Coins"
 * key, which reads as 300 when missing, set the flag, and call _GM._PB.setupArrowsAndBows.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    public GameObject[] buttons;

    /// <summary>
    /// Each Play method for these arrays picks one clip at random with the integer Random.Range,
    /// whose upper bound is excluded, so any index is in range; an empty array still fails, because
    /// index 0 is used.
    /// </summary>
    public AudioClip[] arrowRelease;
    public AudioClip[] arrowHitSandBag;
    public AudioClip[] arrowHitWood;
    public AudioClip[] slowMotionSoundEffect;
    /// <summary>
    /// Volumes are driven together by slowMotionAmbienceEffect, rising from 0.3 back to 1.
    /// </summary>
    public AudioSource[] ambience;


    public AudioClip LevelSuccessedSound;
    public AudioClip LevelFailedSound;
    public AudioClip achievementSound;
    public AudioClip clickSound;
    /// <summary>
    /// Taken from this GameObject in Start; every one-shot effect plays through it, so an effect
    /// method called before Start finds it unset.
    /// </summary>
    private AudioSource mainAudioSource;

    /// <summary>
    /// Started by enabling its GameObject and playing it, stopped only by disabling the GameObject.
    /// </summary>
    public AudioSource alertMusic;
    public GameObject[] bows;
    public GameObject[] arrows;
    /// <summary>
    /// Index 0 is the buy button, index 1 the select button; the bow pair below uses the same
    /// order.
    /// </summary>
    public GameObject[] BuyOrSelectArrowButtons;
    public GameObject[] BuyOrSellBowButtons;
    /// <summary>
    /// Entry 0 shows the arrow price, entry 1 the bow price.
    /// </summary>
    public Text[] ArrowAndBowBuyButtonText;
    public Text BowDetails;


    private float timeTrack;

    /// <summary>
    /// Entry 0 is shown while sound is off, entry 1 while it is on.
    /// </summary>
    public Sprite[] soundOnOffSprites;
    public Image soundOnOffImage;
    private bool soundStatus;

    public AudioSource musicAudioSource;
    /// <summary>
    /// The cursor cycles 0 to 3, so four entries are expected; they share one parent that is shown
    /// and hidden as a group.
    /// </summary>
    public GameObject[] playerCharacters;
    public GameObject CharacterPreviewCam;
    public GameObject[] terrainCameras;
    public GameObject[] buySelectButtons;
    /// <summary>
    /// The price of a character is 7500 times this index, so character 0 costs nothing and
    /// character 3 costs 22500.
    /// </summary>
    private int currentPlayer;

    public Text BuyPriseText;
    /// <summary>
    /// Arrow prices are 1500 per index step and bow prices 3700, so index 0 of each is free.
    /// </summary>
    private int selectedArrow;
    private int selectedBow;

    public GameManager _GM;
    /// <summary>
    /// Re-read from the "Coins" key before each use, so it is only a working copy.
    /// </summary>
    private int playerCoins;

    public GameObject popup;
    public Text popupText;


    // Use this for initialization
    void Start()
    {
        _GM._PB.setupArrowsAndBows();

        // A missing key reads as 1, so sound starts on for a first run.
        if (PlayerPrefs.GetInt("SoundStatus", 1) == 1)
        {
            soundOnOffImage.sprite = soundOnOffSprites[1];
            soundStatus = true;
            musicAudioSource.mute = false;
        }
        else
        {
            soundOnOffImage.sprite = soundOnOffSprites[0];
            soundStatus = false;
            musicAudioSource.mute = true;
        }

        mainAudioSource = GetComponent<AudioSource>();

        timeTrack = Time.time + 5;
    }

    /// <summary>
    /// Hands the store listing address to Application.OpenURL, which passes it to the system's
    /// handler.
    /// </summary>
    public void rateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.archery.master.medieval.bow.master");
    }


    /// <summary>
    /// Turns every terrain camera off (index -1 shows none), turns on the preview camera and the
    /// characters' shared parent, and shows character 0, which needs no purchase and so gets the
    /// select button.
    /// </summary>
    public void openPlayerSelection()
    {
        disableObjects(terrainCameras, -1);
        CharacterPreviewCam.SetActive(true);
        playerCharacters[0].transform.parent.gameObject.SetActive(true);
        disableObjects(playerCharacters, 0);
        currentPlayer = 0;

        buySelectButtons[1].SetActive(true);
        buySelectButtons[0].SetActive(false);

    }

    /// <summary>
    /// Moves the cursor through characters 0 to 3 with wrap-around: forward from 3 goes to 0, and
    /// back from 0 goes to 3. For example, forward from 1 to 2 with no "player2" key shows the buy
    /// button priced 15000. Character 0 is never looked up and always shows the select button.
    /// </summary>
    public void playerNextBack(bool isForward)
    {
        if (isForward)
        {
            if (currentPlayer < 3)
            {
                currentPlayer++;
                disableObjects(playerCharacters, currentPlayer);
                if (PlayerPrefs.GetInt("player" + currentPlayer, 0) == 1)
                {
                    buySelectButtons[1].SetActive(true);
                    buySelectButtons[0].SetActive(false);
                }
                else
                {
                    buySelectButtons[1].SetActive(false);
                    buySelectButtons[0].SetActive(true);
                    BuyPriseText.text = (7500 * currentPlayer).ToString();
                }
            }
            else
            {
                disableObjects(playerCharacters, 0);
                currentPlayer = 0;

                buySelectButtons[1].SetActive(true);
                buySelectButtons[0].SetActive(false);
            }
        }
        else
        {
            if (currentPlayer > 0)
            {
                currentPlayer--;
                disableObjects(playerCharacters, currentPlayer);
                // Index 0 is left out here and handled by the check at the end of the method.
                if (currentPlayer != 0 && PlayerPrefs.GetInt("player" + currentPlayer, 0) == 1)
                {
                    buySelectButtons[1].SetActive(true);
                    buySelectButtons[0].SetActive(false);
                    BuyPriseText.text = (7500 * currentPlayer).ToString();
                }
                else if (currentPlayer != 0)
                {
                    buySelectButtons[1].SetActive(false);
                    buySelectButtons[0].SetActive(true);
                    BuyPriseText.text = (7500 * currentPlayer).ToString();
                }
            }
            else
            {
                disableObjects(playerCharacters, 3);
                currentPlayer = 3;
                if (PlayerPrefs.GetInt("player" + currentPlayer, 0) == 1)
                {
                    buySelectButtons[1].SetActive(true);
                    buySelectButtons[0].SetActive(false);
                    BuyPriseText.text = (7500 * currentPlayer).ToString();
                }
                else
                {
                    buySelectButtons[1].SetActive(false);
                    buySelectButtons[0].SetActive(true);
                    BuyPriseText.text = (7500 * currentPlayer).ToString();
                }
            }

            // This runs after both backward branches, so landing on character 0 always shows the
            // select button.
            if (currentPlayer == 0)
            {
                buySelectButtons[1].SetActive(true);
                buySelectButtons[0].SetActive(false);
            }

        }
    }

    /// <summary>
    /// Undoes openPlayerSelection: every terrain camera is turned back on and the preview camera
    /// and character parent are turned off.
    /// </summary>
    public void backFromPlayerShop()
    {
        for (int i = 0; i < terrainCameras.Length; i++)
        {
            terrainCameras[i].SetActive(true);
        }
        CharacterPreviewCam.SetActive(false);
        playerCharacters[0].transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides every object, then shows the one at indexToActive; any negative index leaves all
    /// hidden, and an index past the end throws after everything has been hidden.
    /// </summary>
    void disableObjects(GameObject[] objs, int indexToActive)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].SetActive(false);
        }
        if (indexToActive >= 0)
        {
            objs[indexToActive].SetActive(true);
        }
    }

    /// <summary>
    /// With isSelect, the chosen character is stored as "selectedPlayer" and its _GM._PBs entry
    /// becomes _GM._PB. Otherwise the character is bought: the price is 7500 times the index, so
    /// 20000 coins buying character 2 leave 5000, and a purchase also selects the character.
    /// </summary>
    public void playerSelectionBuySelect(bool isSelect)
    {
        print(currentPlayer);
        if (isSelect)
        {
            PlayerPrefs.SetInt("selectedPlayer", currentPlayer);

            // Each pass hides entry i and then shows the current entry again, so after the loop
            // only the current entry is active.
            for (int i = 0; i < _GM._PBs.Length; i++)
            {
                _GM._PBs[i].gameObject.SetActive(false);
                _GM._PBs[currentPlayer].gameObject.SetActive(true);
                _GM._PB = _GM._PBs[currentPlayer];
            }
        }
        else
        {
            int coins = PlayerPrefs.GetInt("Coins", 300);
            // Unlike the arrow and bow shops, an exactly equal balance is enough here.
            if (coins >= currentPlayer * 7500)
            {
                PlayerPrefs.SetInt("Coins", coins - (currentPlayer * 7500));
                PlayerPrefs.SetInt("selectedPlayer", currentPlayer);
                PlayerPrefs.SetInt("player" + currentPlayer, 1);
                popup.SetActive(true);
                popupText.text = "Player unlocked, select to see in action.";
                buySelectButtons[1].SetActive(true);
                buySelectButtons[0].SetActive(false);
            }
            else
            {
                popup.SetActive(true);
                popupText.text = "You do not have enough coins to unlocked.";
            }
        }

        // Applies to every owned character, so a purchase or a select both leave "selectedPlayer"
        // on it; after a failed purchase the flag is still 0 and nothing is written.
        if (PlayerPrefs.GetInt("player" + currentPlayer, 0) == 1)
        {
            PlayerPrefs.SetInt("selectedPlayer", currentPlayer);
        }
    }


    /// <summary>
    /// Flips the setting, stores it as 1 or 0, swaps the icon and mutes or unmutes the music;
    /// effects are silenced only through the soundStatus check, not by muting.
    /// </summary>
    public void soundOnOff()
    {
        if (soundStatus)
        {
            soundStatus = false;
            PlayerPrefs.SetInt("SoundStatus", 0);
            soundOnOffImage.sprite = soundOnOffSprites[0];
            musicAudioSource.mute = true;
        }
        else
        {
            PlayerPrefs.SetInt("SoundStatus", 1);
            soundStatus = true;
            musicAudioSource.mute = false;
            soundOnOffImage.sprite = soundOnOffSprites[1];
        }
    }
    // Update is called once per frame
    void LateUpdate()
    {
    }


    public void playAlertMusic()
    {
        alertMusic.gameObject.SetActive(true);
        alertMusic.Play();

    }
    public void stopAlertMusic()
    {
        alertMusic.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each one-shot method returns without sound when sound is off; PlayOneShot layers clips on
    /// mainAudioSource instead of cutting off the one already playing.
    /// </summary>
    public void OnClick()
    {
        if (soundStatus)
        {
            mainAudioSource.PlayOneShot(clickSound);
        }
    }
    public void PlayLevelSuccessed()
    {
        if (soundStatus)
        {
            mainAudioSource.PlayOneShot(LevelSuccessedSound);
        }
    }
    public void PlayLevelFailed()
    {
        if (soundStatus)
        {
            mainAudioSource.PlayOneShot(LevelFailedSound);
        }
    }

    public void PlayAchievement()
    {
        if (soundStatus)
        {
            mainAudioSource.PlayOneShot(achievementSound);
        }
    }

    public void PlayArrowRelease()
    {
        if (soundStatus)
        {
            mainAudioSource.PlayOneShot(arrowRelease[Random.Range(0, arrowRelease.Length)]);
        }
    }

    public void PlayArrowHitSandBag()
    {
        if (soundStatus)
        {
            mainAudioSource.PlayOneShot(arrowHitSandBag[Random.Range(0, arrowHitSandBag.Length)]);
        }
    }

    public void PlayArrowHitWood()
    {
        if (soundStatus)
        {
            mainAudioSource.PlayOneShot(arrowHitWood[Random.Range(0, arrowHitWood.Length)]);
        }
    }

    /// <summary>
    /// The ambience ramp starts only when sound is on, together with the clip.
    /// </summary>
    public void PlaySlowMotionEffect()
    {
        if (soundStatus)
        {
            mainAudioSource.PlayOneShot(slowMotionSoundEffect[Random.Range(0, slowMotionSoundEffect.Length)]);
            slowMotionAmbienceEffect();
        }
    }

    /// <summary>
    /// Tweens a value from 0.3 to 1 over 4 seconds and sends each step to timeScaleCallBacl by
    /// name, so that method name must match exactly. With ignoretimescale the ramp runs in real
    /// time even while Time.timeScale is lowered. easeInQuint keeps the value low for most of the
    /// ramp: at 2 seconds it is about 0.3 + 0.7 × 0.5⁵ ≈ 0.32.
    /// </summary>
    private void slowMotionAmbienceEffect()
    {
        iTween.ValueTo(
            gameObject,
            iTween.Hash(
                "from", 0.3,
                "to", 1f,
                "time", 4f,
                "easetype", iTween.EaseType.easeInQuint,
                "onupdate", "timeScaleCallBacl",
                "ignoretimescale", true
                ));
    }


    /// <summary>
    /// Gives every ambience source the same current tween value.
    /// </summary>
    void timeScaleCallBacl(float value)
    {
        for (int i = 0; i < ambience.Length; i++)
        {
            ambience[i].volume = value;
        }
    }

    /// <summary>
    /// AudioSource clamps volume to the 0 to 1 range, so larger slider values act as 1.
    /// </summary>
    public void changeMusicVolume(float vol)
    {
        musicAudioSource.volume = vol;
    }


    /// <summary>
    /// shopID 1 shows arrow 0, 2 shows bow 0, and 0 hides both. Any ID resets both selections to
    /// item 0 and both shops to Select.
    /// </summary>
    public void openShop(int shopID)
    {
        // An ID other than 0, 1 or 2 leaves arrow and bow visibility as it was.
        if (shopID == 1)
        {
            disableObject(arrows, 0);
            disableObject(bows, -1);
        }
        if (shopID == 2)
        {
            disableObject(arrows, -1);
            disableObject(bows, 0);
        }
        if (shopID == 0)
        {
            disableObject(arrows, -1);
            disableObject(bows, -1);
        }

        selectedArrow = 0;
        selectedBow = 0;
        // Item 0 needs no purchase, so both shops open on Select.
        disableObject(BuyOrSelectArrowButtons, 1);
        disableObject(BuyOrSellBowButtons, 1);
    }

    /// <summary>
    /// Reads the balance again and writes it to the main-menu coin label.
    /// </summary>
    public void updateCoins()
    {
        playerCoins = PlayerPrefs.GetInt("Coins", 300);
        _GM.coinsMainMenu.text = playerCoins.ToString();
    }

    /// <summary>
    /// Adds 1000 to the stored balance and shows it; a missing key reads as 300, so the first call
    /// gives 1300.
    /// </summary>
    public void giveMeCash()
    {
        playerCoins = PlayerPrefs.GetInt("Coins", 300);
        PlayerPrefs.SetInt("Coins", playerCoins + 1000);
        _GM.coinsMainMenu.text = (playerCoins + 1000).ToString();
    }

    /// <summary>
    /// Stores the cursor index as the chosen arrow or bow without checking its unlock flag; the
    /// select button is only shown for unlocked items or item 0. Both previews are then hidden.
    /// </summary>
    public void selectArrowOrBow(bool isArrow)
    {
        if (isArrow)
        {
            PlayerPrefs.SetInt("PlayerArrow", selectedArrow);
            _GM._PB.setupArrowsAndBows();
        }
        else
        {
            PlayerPrefs.SetInt("PlayerBow", selectedBow);
            _GM._PB.setupArrowsAndBows();
        }

        disableObject(arrows, -1);
        disableObject(bows, -1);

    }


    public void buyArrowOrBow(bool isArrowToBuy)
    {
        playerCoins = PlayerPrefs.GetInt("Coins", 300);
        bows[0].transform.parent.gameObject.SetActive(false);
        if (isArrowToBuy)
        {
            // The balance must be strictly greater than the price: 1500 coins cannot buy arrow 1,
            // but 1501 can.
            if (playerCoins > selectedArrow * 1500)
            {

                PlayerPrefs.SetInt("Coins", playerCoins - selectedArrow * 1500);
                popup.SetActive(true);
                popupText.text = "item purchased, select to use in hunt.";
                BuyOrSelectArrowButtons[0].SetActive(false);
                BuyOrSelectArrowButtons[1].SetActive(true);
                // A value of 1 marks this arrow as owned; the next and previous methods read it to
                // pick buy or select.
                PlayerPrefs.SetInt("ArrowLock" + selectedArrow, 1);
                // Re-reads the balance just written so the coin label shows the new amount.
                updateCoins();
                _GM._PB.setupArrowsAndBows();
            }
            else
            {
                popup.SetActive(true);
                popupText.text = "You do not have enough coins, play more hunts to earn coins.";
            }
        }
        else
        {
            // Bow price is 3700 per index, so bow 2 needs more than 7400 coins.
            if (playerCoins > selectedBow * 3700)
            {
                PlayerPrefs.SetInt("Coins", playerCoins - selectedBow * 3700);
                popup.SetActive(true);
                popupText.text = "item purchased, select to use in hunt.";
                BuyOrSellBowButtons[0].SetActive(false);
                BuyOrSellBowButtons[1].SetActive(true);
                PlayerPrefs.SetInt("BowLock" + selectedBow, 1);
                updateCoins();
                _GM._PB.setupArrowsAndBows();
            }
            else
            {
                popup.SetActive(true);
                popupText.text = "You do not have enough coins, play more hunts to earn coins.";
            }
        }
    }

    /// <summary>
    /// Steps through arrows without wrapping, unlike the character cursor, and stops at either end.
    /// Arrow 0 always gets the select button; another arrow gets select if "ArrowLock" plus its
    /// index is 1, otherwise buy with price 1500 times the index, for example 3000 for arrow 2.
    /// </summary>
    public void ArrowNextPrevious(bool isNext)
    {
        if (isNext)
        {
            if (selectedArrow < arrows.Length - 1)
            {
                selectedArrow++;
                disableObject(arrows, selectedArrow);

                if (selectedArrow != 0)
                {
                    int arrowLock = PlayerPrefs.GetInt("ArrowLock" + selectedArrow, 0);
                    print(arrowLock);
                    if (arrowLock == 1)
                    {
                        BuyOrSelectArrowButtons[0].SetActive(false);
                        BuyOrSelectArrowButtons[1].SetActive(true);
                    }
                    else
                    {
                        BuyOrSelectArrowButtons[0].SetActive(true);
                        BuyOrSelectArrowButtons[1].SetActive(false);
                        ArrowAndBowBuyButtonText[0].text = "" + (selectedArrow * 1500);
                    }

                }
                else
                {
                    BuyOrSelectArrowButtons[0].SetActive(false);
                    BuyOrSelectArrowButtons[1].SetActive(true);
                }

            }
        }
        else
        {
            if (selectedArrow > 0)
            {
                selectedArrow--;
                disableObject(arrows, selectedArrow);

                if (selectedArrow != 0)
                {
                    print(selectedArrow);
                    int arrowLock = PlayerPrefs.GetInt("ArrowLock" + selectedArrow, 0);
                    if (arrowLock == 1)

                    {
                        BuyOrSelectArrowButtons[0].SetActive(false);
                        BuyOrSelectArrowButtons[1].SetActive(true);
                    }
                    else
                    {
                        BuyOrSelectArrowButtons[0].SetActive(true);
                        BuyOrSelectArrowButtons[1].SetActive(false);
                        ArrowAndBowBuyButtonText[0].text = "" + (selectedArrow * 1500);
                    }
                }
                else
                {
                    BuyOrSelectArrowButtons[0].SetActive(false);
                    BuyOrSelectArrowButtons[1].SetActive(true);
                }

            }
        }
    }
    /// <summary>
    /// Works like ArrowNextPrevious for bows, using the "BowLock" keys, the bow button pair, a
    /// price of 3700 per index and price label entry 1.
    /// </summary>
    public void bowNextPrevious(bool isNext)
    {
        if (isNext)
        {
            if (selectedBow < bows.Length - 1)
            {
                selectedBow++;
                disableObject(bows, selectedBow);
                if (selectedBow != 0)
                {
                    int bowLock = PlayerPrefs.GetInt("BowLock" + selectedBow, 0);
                    if (bowLock == 1)
                    {
                        BuyOrSellBowButtons[0].SetActive(false);
                        BuyOrSellBowButtons[1].SetActive(true);
                    }
                    else
                    {
                        BuyOrSellBowButtons[0].SetActive(true);
                        BuyOrSellBowButtons[1].SetActive(false);
                        ArrowAndBowBuyButtonText[1].text = "" + (selectedBow * 3700);
                    }
                }
                else
                {
                    BuyOrSellBowButtons[0].SetActive(false);
                    BuyOrSellBowButtons[1].SetActive(true);
                }

            }
        }
        else
        {
            if (selectedBow > 0)
            {
                selectedBow--;
                disableObject(bows, selectedBow);
                if (selectedBow != 0)
                {
                    int bowLock = PlayerPrefs.GetInt("BowLock" + selectedBow, 0);
                    if (bowLock == 1)
                    {
                        BuyOrSellBowButtons[0].SetActive(false);
                        BuyOrSellBowButtons[1].SetActive(true);
                    }
                    else
                    {
                        BuyOrSellBowButtons[0].SetActive(true);
                        BuyOrSellBowButtons[1].SetActive(false);
                        ArrowAndBowBuyButtonText[1].text = "" + (selectedBow * 3700);
                    }
                }
                else
                {
                    BuyOrSellBowButtons[0].SetActive(false);
                    BuyOrSellBowButtons[1].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Behaves like disableObjects: all hidden, then the one at indexToActive shown unless it is
    /// negative.
    /// </summary>
    void disableObject(GameObject[] objs, int indexToActive)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].SetActive(false);
        }
        if (indexToActive > -1)
        {
            objs[indexToActive].SetActive(true);
        }

    }
}
