// Scene 0 built in code: every object and field that the scripts of src/ reach.
using EZCameraShake;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Stores Build, unrun, under scene index 0 of EngineHost.Scenes.
    /// </summary>
    public static void Register()
    {
        EngineHost.Scenes[0] = Build;
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the new object's local transform as is; a
    /// child made active still stays hidden while any parent is inactive, which is how panels and
    /// prefabs keep their contents out of view.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent != null)
        {
            o.transform.SetParent(parent, false);
        }
        o.SetActive(active);
        return o;
    }

    static Text Txt(string name, Transform parent, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// A null sprite name leaves the image without a sprite, so ScreenText prints nothing for it.
    /// </summary>
    static Image Img(string name, Transform parent, string sprite, bool active = true)
    {
        Image i = Obj(name, parent, active).AddComponent<Image>();
        i.sprite = sprite == null ? null : Spr(sprite);
        return i;
    }

    static Button Btn(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        Button b = Obj(name, parent, active).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// The collider is centred on the object's local position with its size in local units, e.g.
    /// the ground below is 200 by 1 by 200 centred at y -0.5, so its top is at y 0.
    /// </summary>
    static BoxCollider Box(string name, Transform parent, string tag, Vector3 pos, Vector3 size)
    {
        GameObject o = Obj(name, parent);
        o.tag = tag;
        o.transform.localPosition = pos;
        BoxCollider c = o.AddComponent<BoxCollider>();
        c.size = size;
        return c;
    }

    static GameObject[] Models(string prefix, Transform parent, int n = 3)
    {
        GameObject[] m = new GameObject[n];
        for (int i = 0; i < n; i++)
        {
            m[i] = Obj(prefix + (i + 1), parent);
        }
        return m;
    }

    /// <summary>
    /// Sprites and clips carry only a name, which is what ScreenText prints for an image.
    /// </summary>
    static Sprite Spr(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static AudioClip[] Clips(string name)
    {
        return new AudioClip[] { Clip(name + "1"), Clip(name + "2") };
    }

    static AudioSource Source(string name, Transform parent, bool active = true)
    {
        AudioSource a = Obj(name, parent, active).AddComponent<AudioSource>();
        a.clip = Clip(name);
        return a;
    }

    public static void Build()
    {
        // GameManager first, so that its Start runs before SoundManager's
        GameManager gm = Obj("GameManager", null).AddComponent<GameManager>();
        GameObject smo = Obj("SoundManager", null);
        SoundManager sm = smo.AddComponent<SoundManager>();
        smo.AddComponent<AudioSource>();
        sm.musicAudioSource = Source("Music", smo.transform);
        sm.alertMusic = Source("Alert", smo.transform, false);
        sm.ambience = new AudioSource[] { Source("Ambience1", smo.transform), Source("Ambience2", smo.transform) };
        sm.arrowRelease = Clips("arrowRelease");
        sm.arrowHitSandBag = Clips("arrowHitSandBag");
        sm.arrowHitWood = Clips("arrowHitWood");
        sm.slowMotionSoundEffect = Clips("slowMotion");
        sm.LevelSuccessedSound = Clip("levelSuccessed");
        sm.LevelFailedSound = Clip("levelFailed");
        sm.achievementSound = Clip("achievement");
        sm.clickSound = Clip("click");
        // GameManager and SoundManager hold each other, so either can reach the other without a
        // lookup.
        gm._SM = sm;
        sm._GM = gm;
        Obj("MainMenu", null).AddComponent<MainMenu>();
        Obj("BackPressExit", null).AddComponent<backPressExit>();

        // camera rig; the shooter looks along +x
        GameObject rig = Obj("CameraRig", null);
        rig.transform.position = new Vector3(-6, 3, 0);
        // Yaw 90 turns the default +z forward onto +x, toward the targets at x 15, and pitch 10
        // tilts the view slightly down from the rig's height of 3.
        rig.transform.rotation = Quaternion.Euler(10, 90, 0);
        CameraControll cc = gm._CC = rig.AddComponent<CameraControll>();
        GameObject cam = Obj("Camera", rig.transform);
        cam.AddComponent<CameraShaker>();
        // The left-hand arrow hangs 0.5 in front of the camera and starts hidden; its three arrow
        // models are the same objects every player gets as ArrowsInLeftHand below.
        GameObject lha = Obj("leftHandArrow", cam.transform, false);
        lha.transform.localPosition = new Vector3(0, 0, 0.5f);
        arrowcontroller ac = lha.AddComponent<arrowcontroller>();
        ac.arrows = Models("Arrow", lha.transform);
        GameObject fx = Obj("Effect", Obj("GameObject", lha.transform).transform, false);
        fx.AddComponent<ParticleSystem>();
        fx.AddComponent<UnscaledTimeParticle>();
        fx.AddComponent<autoDestroy>();
        // One zoom point per player, all at (0, 1.8, 0) facing +x, so the aim line runs level with
        // the target spot 15 units ahead at the same height of 1.8.
        Transform[] zoom = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            zoom[i] = Obj("ZoomPosition" + (i + 1), null).transform;
            zoom[i].position = new Vector3(0, 1.8f, 0);
            zoom[i].rotation = Quaternion.Euler(0, 90, 0);
        }
        FollowCamera fc = Obj("FollowCamera", null, false).AddComponent<FollowCamera>();
        gm.gamePlayCameras = Obj("GamePlayCameras", null, false);

        // target prefabs under an inactive root
        Transform prefabs = Obj("Prefabs", null, false).transform;
        GameObject board = Obj("BoardTarget", prefabs);
        board.tag = "TargetObject";
        // The Hitable box is 0.2 thick along x and 2 by 2 across, so its front face sits at x -0.1
        // toward the shooter.
        GameObject hit = Box("Hitable", board.transform, "Hitable", Vector3.zero, new Vector3(0.2f, 2, 2)).gameObject;
        hit.AddComponent<HitableObjects>();
        // The sphere on the same object is centred 0.2 toward the shooter with radius 0.3, so it
        // spans x from -0.5 to 0.1 and stands 0.4 out in front of the box face.
        SphereCollider eye = hit.AddComponent<SphereCollider>();
        eye.center = new Vector3(-0.2f, 0, 0);
        eye.radius = 0.3f;
        GameObject wheel = Obj("WheelTarget", prefabs);
        wheel.tag = "TargetObject";
        hit = Box("Hitable", wheel.transform, "Hitable", Vector3.zero, new Vector3(0.2f, 2, 2)).gameObject;
        // The wheel has the same Hitable box with isWheel set and no sphere, and rotateAround
        // turns that Hitable child.
        hit.AddComponent<HitableObjects>().isWheel = true;
        wheel.AddComponent<rotateAround>().rotatingObject = hit.transform;

        // terrains, all at the same place
        gm.terrains = new GameObject[3];
        sm.terrainCameras = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Only Terrain1 starts active; all three share one layout, so a level's target spot is
            // at (15, 1.8, 0) whichever is shown.
            Transform t = Obj("Terrain" + (i + 1), null, i == 0).transform;
            gm.terrains[i] = t.gameObject;
            Box("Ground", t, "Terrain", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
            // The Wood stand sits at x 15.2, just past the target spot at x 15, and reaches 0.8 up
            // from the ground.
            Box("Stand", t, "Wood", new Vector3(15.2f, 0.4f, 0), new Vector3(0.4f, 0.8f, 2));
            // The miss trigger is a wall at x 40, 100 high and 200 wide, beyond the stand, placed
            // to meet arrows that fly past everything else.
            Box("MissTrigger", t, "MissTrigger", new Vector3(40, 0, 0), new Vector3(1, 100, 200)).isTrigger = true;
            Transform spot = Obj("TargetSpot", t).transform;
            spot.localPosition = new Vector3(15, 1.8f, 0);
            TerrainsData td = Obj("TerrainsData", t).AddComponent<TerrainsData>();
            // One preview camera per terrain is stored both in TerrainsData and in the sound
            // manager's terrainCameras at the same index, offset (5, 4, 6) and aimed at the target
            // spot.
            GameObject pc = td.PreviewCamera = sm.terrainCameras[i] = Obj("PreviewCamera", td.transform);
            pc.transform.localPosition = new Vector3(5, 4, 6);
            pc.AddComponent<PreviewCamera>().targetObject = spot;
        }

        // seasons of 20 levels
        gm.SeasonMissionsParents = new GameObject[3];
        for (int s = 0; s < 3; s++)
        {
            Transform p = (gm.SeasonMissionsParents[s] = Obj("Season" + (s + 1) + "Missions", null)).transform;
            for (int n = 1; n <= 20; n++)
            {
                level l = Obj(n.ToString(), p).AddComponent<level>();
                l.transform.position = new Vector3(15, 1.8f, 0);
                l.seasonNumber = s;
                // Seasons 1 and 2 (s 0 and 1) use the board prefab, season 3 the wheel.
                l.TargetObjects = s < 2 ? board : wheel;
                // Integer division steps the arrows and bullseyes every ten levels: levels 1 to 9
                // get 2 arrows and 1 bullseye, 10 to 19 get 3 and 2, level 20 gets 4 and 3.
                l.NumberOfArrows = 2 + n / 10;
                // Required score grows by 10 a level: 100 for level 1, 110 for level 2, 290 for
                // level 20.
                l.TargetScore = 100 + 10 * (n - 1);
                l.BullsEyeRequired = 1 + n / 10;
                l.DontMissRequired = 1;
                // Level 1 pays 150 while the formula gives the others 150 plus 10 per level, e.g.
                // 170 for level 2 and 350 for level 20.
                l.cashReward = n == 1 ? 150 : 150 + 10 * n;
                // Even levels have wind of speed 2 and odd levels none, so level 1 has no wind and
                // level 2 does.
                l.isWindActive = n % 2 == 0;
                l.windSpeed = l.isWindActive ? 2 : 0;
            }
        }

        // character previews
        GameObject previews = Obj("CharacterPreviews", null, false);
        sm.playerCharacters = Models("Character", previews.transform, 4);
        sm.CharacterPreviewCam = Obj("CharacterPreviewCamera", null, false);
        sm.CharacterPreviewCam.transform.position = new Vector3(0, 1.5f, -4);
        sm.CharacterPreviewCam.AddComponent<PreviewCamera>().targetObject = previews.transform;

        // main menu
        Transform menu = Obj("Menu", null).transform;
        gm.MainMenuObjects = new GameObject[] { menu.gameObject };
        gm.coinsMainMenu = Txt("Coins", menu);
        gm.starTexts = new Text[] { Txt("Stars", menu) };
        gm.HuntingSeasonButtons = new Button[3];
        // Both fields name the same two-element array: index 0 is season 2's lock and index 1
        // season 3's, as s - 1 below shows.
        gm.seasonLockImages = gm.SeasonLockImages = new GameObject[2];
        for (int s = 0; s < 3; s++)
        {
            GameObject panel = Obj("Season" + (s + 1) + "Levels", menu, false);
            // Only season 1 starts clickable; panel is declared inside the loop, so each season
            // button's lambda opens its own panel.
            Button sb = gm.HuntingSeasonButtons[s] = Btn("Season" + (s + 1), menu, () => panel.SetActive(true));
            sb.interactable = s == 0;
            if (s > 0)
            {
                gm.seasonLockImages[s - 1] = Img("Season" + (s + 1) + "Lock", menu, "lock").gameObject;
            }
            for (int n = 1; n <= 20; n++)
            {
                LevelButton lb = null;
                // lb is declared before the button so the click lambda can capture it, and set
                // just after; the lambda reads it only when clicked, by which time it holds this
                // button's LevelButton.
                Button b = Btn(n.ToString(), panel.transform, () => lb.loadLevel());
                // Fresh, only level 1 is clickable, shows its number and has its lock hidden; the
                // rest show a lock and no number, and all three stars start hidden.
                b.interactable = n == 1;
                lb = b.gameObject.AddComponent<LevelButton>();
                lb.seasonNumber = s;
                lb.levelNumberText = Txt("Level", b.transform, n == 1 ? "1" : "");
                lb.lockImage = Img("Lock", b.transform, "lock", n != 1).gameObject;
                lb.starsSprites = new GameObject[3];
                for (int k = 0; k < 3; k++)
                {
                    lb.starsSprites[k] = Img("Star" + (k + 1), b.transform, "star", false).gameObject;
                }
            }
            Btn("CloseLevels", panel.transform, () => panel.SetActive(false));
        }
        // The Sound button's own Image becomes soundOnOffImage; the sprite array holds soundOff at
        // index 0 and soundOn at 1.
        sm.soundOnOffImage = Btn("Sound", menu, sm.soundOnOff).gameObject.AddComponent<Image>();
        sm.soundOnOffSprites = new Sprite[] { Spr("soundOff"), Spr("soundOn") };

        // shops
        GameObject cs = Obj("CharacterShop", menu, false);
        Btn("Characters", menu, () => { cs.SetActive(true); sm.openPlayerSelection(); });
        Btn("CharacterNext", cs.transform, () => sm.playerNextBack(true));
        Btn("CharacterBack", cs.transform, () => sm.playerNextBack(false));
        // Buy starts hidden and Select shown; buySelectButtons keeps them in that order, buy
        // first, and the bool passed to playerSelectionBuySelect is false for buy and true for
        // select.
        GameObject buy = Btn("CharacterBuy", cs.transform, () => sm.playerSelectionBuySelect(false), false).gameObject;
        sm.BuyPriseText = Txt("CharacterPrice", buy.transform);
        sm.buySelectButtons = new GameObject[] { buy, Btn("CharacterSelect", cs.transform, () => sm.playerSelectionBuySelect(true)).gameObject };
        Btn("CharacterClose", cs.transform, () => { cs.SetActive(false); sm.backFromPlayerShop(); });
        sm.ArrowAndBowBuyButtonText = new Text[2];
        for (int k = 0; k < 2; k++)
        {
            bool isArrow = k == 0;
            // Loop pass 0 builds the arrow shop and pass 1 the bow shop; id is 1 or 2 for
            // openShop, while Close passes 0.
            int id = k + 1;
            string kind = isArrow ? "Arrow" : "Bow";
            GameObject shop = Obj(kind + "Shop", menu, false);
            GameObject[] items = Models(kind + "Preview", shop.transform);
            // The cast gives the conditional a delegate type so either method group converts to
            // Action<bool>.
            System.Action<bool> step = isArrow ? (System.Action<bool>)sm.ArrowNextPrevious : sm.bowNextPrevious;
            Btn(kind + "s", menu, () => { shop.SetActive(true); sm.openShop(id); });
            Btn(kind + "Next", shop.transform, () => step(true));
            Btn(kind + "Previous", shop.transform, () => step(false));
            // buy is reused from the character shop; it is read at once into bs, and no lambda
            // captures it, so the reassignment reaches no click action.
            buy = Btn(kind + "Buy", shop.transform, () => sm.buyArrowOrBow(isArrow), false).gameObject;
            sm.ArrowAndBowBuyButtonText[k] = Txt(kind + "Price", buy.transform);
            GameObject[] bs = { buy, Btn(kind + "Select", shop.transform, () => sm.selectArrowOrBow(isArrow)).gameObject };
            Btn(kind + "Close", shop.transform, () => { shop.SetActive(false); sm.openShop(0); });
            if (isArrow)
            {
                sm.arrows = items;
                sm.BuyOrSelectArrowButtons = bs;
            }
            else
            {
                sm.bows = items;
                sm.BuyOrSellBowButtons = bs;
            }
        }
        GameObject popup = sm.popup = Obj("Popup", null, false);
        sm.popupText = Txt("PopupText", popup.transform);
        Btn("OK", popup.transform, () => popup.SetActive(false));
        gm.LoadingScreen = Obj("Loading", null, false);

        // in-game screen
        Transform hud = Obj("HUD", null, false).transform;
        gm.GamePlayStartObjects = new GameObject[] { hud.gameObject };
        gm.scoreText = Txt("Score", hud);
        gm.ArrowsCountText = Txt("Arrows", hud);
        gm.WindSpeedText = Txt("Wind", hud);
        gm.WindSpeedText.gameObject.AddComponent<Animator>();
        // No sprite at first; windDirectionSprites holds windLeft at 0 and windRight at 1.
        gm.windDirectionImage = Img("WindDirection", hud, null);
        gm.windDirectionSprites = new Sprite[] { Spr("windLeft"), Spr("windRight") };
        gm.scoreNotifier = Txt("ScoreNotifier", hud, "", false);
        gm.AddOrMissText = Txt("AddOrMiss", hud, "", false);
        gm.scoreNotifier.gameObject.AddComponent<autoDisable>();
        gm.AddOrMissText.gameObject.AddComponent<autoDisable>();
        // Pause shows the pause menu and then calls Pause; the same pause object is handed to
        // every player below.
        GameObject pause = Btn("Pause", hud, () => { gm.pauseMenu.SetActive(true); gm.Pause(); }).gameObject;
        // gm._PB is read at click time, so Shoot acts on whichever player is current then.
        Btn("Shoot", hud, () => gm._PB.RecoilOnButtonClick());
        // The pause menu is active itself but hidden while the HUD is; it holds Play as well as
        // Resume, so the tests start a level from it with click Play.
        Transform pm = (gm.pauseMenu = Obj("PauseMenu", hud)).transform;
        gm.pauseLevelnumberText = Txt("LevelNumber", pm);
        gm.pauseRequiredScoreText = Txt("RequiredScore", pm);
        gm.pauseBullseyeRequiredText = Txt("BullseyeRequired", pm);
        gm.pauseDontMissRequiredText = Txt("DontMissRequired", pm);
        // hideOver reads gm.GameOverScreens when it runs, so the array set at the end of this
        // section is in place by then.
        UnityAction hideOver = () =>
        {
            foreach (GameObject g in gm.GameOverScreens)
            {
                g.SetActive(false);
            }
        };
        // Both screens' Restart buttons share this action, hiding the pause menu and all game-over
        // screens before restarting.
        UnityAction restart = () => { pm.gameObject.SetActive(false); hideOver(); gm.RestartGame(); };
        UnityAction toMenu = () => gm.BackToMenu(true);
        Btn("Play", pm, () => { pm.gameObject.SetActive(false); gm.DrawBowFromPlayerBehavour(); });
        Btn("Resume", pm, () => { pm.gameObject.SetActive(false); gm.resumeGame(); });
        gm.pauseRestartButton = Btn("Restart", pm, restart).gameObject;
        Btn("Menu", pm, toMenu);
        // GameOver and its Passed and Failed children start hidden; Next starts hidden too.
        Transform over = Obj("GameOver", hud, false).transform;
        gm.GameOverTitleText = Txt("Title", over);
        gm.GameOverRewardText = Txt("Reward", over);
        gm.gameOverRestarButton = Btn("Restart", over, restart).gameObject;
        gm.gameOverMenuButton = Btn("Menu", over, toMenu).gameObject;
        Transform passed = Obj("Passed", over, false).transform;
        gm.GameOverSuccessScore = Txt("PassedScore", passed);
        gm.GameOverRequiredScoreImage = Img("ScoreStar", passed, "starOff");
        gm.GameOverBullseyeRequiredImage = Img("BullseyeStar", passed, "starOff");
        gm.GameOverDontMissRequiredImage = Img("DontMissStar", passed, "starOff");
        gm.StarOffOnSprites = new Sprite[] { Spr("starOff"), Spr("starOn") };
        gm.gameOverNextButton = Btn("Next", passed, () => { hideOver(); gm.nextLevelLoad(); }, false).gameObject;
        Transform failed = Obj("Failed", over, false).transform;
        gm.GameOverFailedScore = Txt("FailedScore", failed);
        gm.GameOverScreens = new GameObject[] { over.gameObject, passed.gameObject, failed.gameObject };

        // gameplay characters
        gm._PBs = new PlayerBehavour[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject p = Obj("Player" + (i + 1), null, false);
            p.transform.rotation = Quaternion.Euler(0, 90, 0);
            PlayerBehavour pb = gm._PBs[i] = p.AddComponent<PlayerBehavour>();
            p.AddComponent<shakeRotation>();
            Animator an = p.AddComponent<Animator>();
            // Each clip lists pairs of a time and a method name; DrawBow reaches changeArrowParent
            // and doShakeRotation together at 0.6, DrawArrow at 0.4, and Recoil calls
            // stopShakeRotation at 0.
            an.AddClip("DrawBow", (0.2f, "disableBackBow"), (0.4f, "showArrowInHand"), (0.6f, "changeArrowParent"), (0.6f, "doShakeRotation"));
            an.AddClip("DrawArrow", (0.2f, "showArrowInHand"), (0.4f, "changeArrowParent"), (0.4f, "doShakeRotation"));
            an.AddClip("Recoil", (0f, "stopShakeRotation"));
            pb.BowOnBack = Obj("BowOnBack", p.transform).transform;
            pb.BackBows = Models("BackBow", pb.BowOnBack);
            pb.BowInHand = Obj("BowInHand", p.transform, false).transform;
            pb.BowsInHand = Models("HandBow", pb.BowInHand);
            pb.ArrowInHand = Obj("ArrowInHand", p.transform, false).transform;
            pb.ArrowsToShow = Models("HandArrow", pb.ArrowInHand);
            // Unlike the bow and hand-arrow models above, the left-hand arrows and these
            // references are the same objects for all four players; only the zoom point is picked
            // per player by index.
            pb.ArrowsInLeftHand = ac.arrows;
            pb.leftHandArrow = lha.transform;
            pb._CC = cc;
            pb.zoomCamPosition = zoom[i];
            pb.FollowCam = fc;
            pb._GM = gm;
            pb._SM = sm;
            pb.pauseButton = pause;
        }
    }
}
