/*
 * Builds, in code, the objects the game's scripts find by name: a camera, one GameController
 * carrying every game script, the sounds, and a UI Root whose screens, buttons and labels are
 * positioned in pixels. Make, At, Hidden, Sprite, Button and Label are small builders chained on
 * each object, and Button wires a click to a SceneChange method looked up at tap time. Build must
 * run before the scene starts. Prefabs are registered as factories first, so ScoreCard,
 * TutorialPackage and the puzzle icon are built afresh whenever the game loads them, and the
 * ScoreCard is also placed in the scene once.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the game's scene and prefabs as the engine would load them: the objects the scripts
/// look up, their components, the hierarchy the code walks, the serialized values, and each
/// button wired to the SceneChange handler it stands for.
/// </summary>
public static class Scene
{
    // Pixels to world units: the UI shares the main camera, whose half height is 12.7 units.
    public const float UiScale = 25.4f / 1920f;

    /// <summary>
    /// A parentless object stays at the top of the hierarchy; components are added in the order
    /// given.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static GameObject At(this GameObject go, float x, float y, float z = 0)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Hides by alpha only: the object stays active, so scripts can still find it and fade it in,
    /// while Show.Visible counts alpha 0 as hidden. An object with neither a UIWidget nor a
    /// SpriteRenderer is left as it is.
    /// </summary>
    static GameObject Hidden(this GameObject go)
    {
        foreach (UIWidget w in new[] { go.GetComponent<UIWidget>() }) if (w != null) w.alpha = 0;
        SpriteRenderer r = go.GetComponent<SpriteRenderer>();
        if (r != null) r.color = new Color(1, 1, 1, 0);
        return go;
    }

    static GameObject Sprite(this GameObject go, string path)
    {
        go.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(path);
        return go;
    }

    // A button that runs the handler of the SceneChange in the scene when tapped.
    static GameObject Button(string name, Transform parent, Action<SceneChange> handler)
    {
        GameObject go = Make(name, parent, typeof(UISprite), typeof(UIButton));
        // The lambda reads SceneChange.Instance when tapped, not now, so it needs no instance
        // during the build; a null handler leaves the button with no click action.
        if (handler != null) EventDelegate.Set(go.GetComponent<UIButton>().onClick, () => handler(SceneChange.Instance));
        return go;
    }

    static GameObject Label(string name, Transform parent, string text = "")
    {
        GameObject go = Make(name, parent, typeof(UILabel));
        go.GetComponent<UILabel>().text = text;
        return go;
    }

    public static void Build()
    {
        // Raised for the whole build and lowered at the end, so every object here is made while it
        // is above zero.
        Engine.Building++;
        RegisterPrefabs();

        // Tagged MainCamera so that Camera.main, which Program and Show use for screen points,
        // finds it.
        GameObject camera = Make("Camera", null, typeof(Camera)).At(0, 0, -10);
        camera.tag = "MainCamera";

        // All game scripts share this one object, so each can reach the others through
        // GetComponent or the static Instance fields some of them set in Awake.
        GameObject controller = Make("GameController", null, typeof(SceneChange), typeof(ControlCenter), typeof(LevelGridDisplay),
            typeof(ScoreCardController), typeof(GPlayLoginAndLB), typeof(PushUI), typeof(UnityAdsUI), typeof(ByteFlurryUI),
            typeof(PurchaseController), typeof(GoogleAds));
        PushUI push = controller.GetComponent<PushUI>();
        push.ApiKey = "app42-api-key";
        push.SecretKey = "app42-secret-key";
        push.GoogleProjectNo = "100000000001";
        UnityAdsUI ads = controller.GetComponent<UnityAdsUI>();
        ads.AppID = "1000001";
        ads.RewardedVideoZoneId = "rewardedVideoZone";
        ads.NonRewardedVideoZoneId = "defaultVideoAndPictureZone";
        controller.GetComponent<GoogleAds>().InterstitialUnitId = "ca-app-pub-0000000000000000/0000000000";

        Transform sounds = Make("Sounds", null).transform;
        foreach (string s in new[] { "AmbientSound", "BlockTouchSound", "ButtonTouchSound", "GamePlaySound", "IceSnappingSound", "MistSound",
            "ScoreCounterSound", "Star1Sound", "Star2Sound", "Star3Sound", "TotalScoreSound", "VictorySound" })
            Make(s, sounds, typeof(AudioSource));
        Make("Snowfall", null, typeof(ParticleSystem));

        Transform root = Make("UI Root", null).transform;
        // Children are laid out in pixels, and scaling the root turns them into world units: a
        // button at y 200 sits 200 * 25.4 / 1920, about 2.65 units, above the centre.
        root.localScale = new Vector3(UiScale, UiScale, UiScale);
        Make("BG", root, typeof(UITexture));

        Transform mode = Make("ModeScreen", root, typeof(UIWidget)).transform;
        Button("ChallengeMode", mode, s => s.ModeToDifficulty()).At(0, 200);
        Button("RelaxMode", mode, s => s.ModeToDifficulty()).At(0, -200);
        Transform difficulty = Make("Difficulty", mode, typeof(UIWidget)).transform;
        string[] levels = { "Easy", "Normal", "Hard", "Expert" };
        // The four difficulty buttons sit at x 1540, about 20.4 world units out and beyond the
        // camera's half width, so Show.Print leaves them out until they move in; their y runs 300,
        // 100, -100, -300.
        for (int i = 0; i < levels.Length; i++) Button(levels[i], difficulty, s => s.DifficultyToLevel()).At(1540, 300 - 200 * i);

        Transform menu = Make("MainMenu", root, typeof(UITexture)).transform;
        Button("Play", menu, s => s.MainMenuToMode());
        Button("Options", menu, s => s.MenuToOptions());
        Button("MoreGames", menu, s => s.MenuToMoreGames());
        Button("Facebook", menu, s => s.MenuToFacebook());
        Button("RateMe", menu, s => s.RateMe());
        Button("Leaderboard", menu, s => s.ShowLeaderBoard());

        Transform options = Make("OptionsScreen", root, typeof(UIWidget)).Hidden().transform;
        Button("HowToPlay", options, s => s.OptionsToHTP());
        Button("Credits", options, s => s.OptionsToCredits());
        Button("Stats", options, s => s.OptionsToStats());
        Button("GameSound", options, s => s.OnOffToggle());
        Button("BGMusic", options, s => s.OnOffToggle());

        Transform htp = Make("HTPScreen", root, typeof(UITexture)).Hidden().transform;
        Button("TutorialOnOff", htp, s => s.OnOffToggle());
        // Show reads the tutorial toggle as on while this x is above zero, so it starts on.
        Make("Toggle", htp, typeof(UISprite)).At(44, 0);
        Make("CreditContent", root, typeof(UITexture)).Hidden();

        Transform stats = Make("StatsScreen", root, typeof(UITexture)).Hidden().transform;
        Label("TotalBoardsCleared", stats);
        Label("TotalBoardsClearedPerfect", stats);
        foreach (string d in levels)
            foreach (string suffix in new[] { "BoardsCleared", "ClearedPerfect", "BoardsTotal" }) Label(d + suffix, stats);
        Button("ResetStats", stats, s => s.ToPopUp());

        Transform popUp = Make("PopUpSceen", root, typeof(UIWidget)).Hidden().transform;
        Label("ResetStats?Label", popUp, "Reset all statistics?").Hidden();
        Button("YesBTN", popUp, s => s.FromPopUp());
        Button("NoBTN", popUp, s => s.FromPopUp());

        Transform selection = Make("LevelSelection", root, typeof(UIWidget)).Hidden().transform;
        GameObject select = Make("LevelSelect", selection, typeof(UIWidget));
        select.GetComponent<UIWidget>().width = 1000;
        select.GetComponent<UIWidget>().height = 1400;
        // Show leaves children of Table out of its button list and reports the arrows by whether
        // ArrowUp and ArrowDown exist.
        GameObject scroll = Make("Scroll View", select.transform, typeof(UIPanel), typeof(UIScrollView)).At(0, -200);
        Make("Table", scroll.transform, typeof(UITable)).At(0, 800);
        Make("ArrowUp", select.transform, typeof(UISprite)).At(0, -760);
        Make("ArrowDown", select.transform, typeof(UISprite)).At(0, 760);

        Transform game = Make("GamePlay", root, typeof(UIWidget)).Hidden().transform;
        Button("Hints", game, s => s.Hint()).At(400, -860);
        Button("Left", game, s => s.LoadBoard());
        Button("Right", game, s => s.LoadBoard());
        Button("Reset", game, s => s.LoadBoard());
        Button("Home", game, s => s.GamePlayToMenu());
        Label("PuzzleCountLabel", game);
        Label("Count", Make("Moves", game, typeof(UIWidget)).transform, "0");
        Label("Best", game);
        Label("HintsLeft", game);
        Make("HintGlow", game, typeof(UISprite)).Hidden();
        Make("Solving", game, typeof(UITexture)).Hidden();
        Make("Helm", game, typeof(UISprite));
        // Starts hidden and at zero scale; Show reports it once its alpha rises above zero.
        Make("CloudPopUpForHint", game, typeof(UISprite)).Hidden().At(300, -700).transform.localScale = Vector3.zero;

        Transform store = Make("HintsScreen", root, typeof(UITexture)).Hidden().transform;
        Transform free = Button("FreeHints", store, s => s.UnblockGameStore()).transform;
        Label("FreeHintsLabel", free, "Get 3 Free Hints!");
        Make("TVIcon", free, typeof(UISprite));
        Button("Hints500", store, s => s.UnblockGameStore());
        Button("Hints110", store, s => s.UnblockGameStore());
        Button("RemoveAds", store, s => s.UnblockGameStore());
        Button("CloseStore", store, s => s.HintStoreToGamePlay());

        // Has no handler, so tapping it runs no SceneChange method.
        Button("BackButton", root, null);
        Label("BoardDifficultyLabel", root);

        // The score card is built once into the scene here, besides the factory registered for
        // later loads.
        ScoreCard();
        Engine.Building--;
    }

    static void RegisterPrefabs()
    {
        // Each entry is a factory that runs when the prefab is loaded, not now.
        Resources.RegisterPrefab("ScoreCard", ScoreCard);
        Resources.RegisterPrefab("TutorialPackage", TutorialPackage);
        Resources.RegisterPrefab("Tap_Wave", () => Make("Tap_Wave", null, typeof(ParticleEmitter)));
        Resources.RegisterPrefab("Trail", () => Make("Trail", null, typeof(ParticleSystem)));
        // The icon's Label child holds its text, and Show.Level reads HighLight for the pulse and
        // the three Perfect sprites as stars, all of them hidden at first.
        Resources.RegisterPrefab("PuzzleIcon", () =>
        {
            GameObject icon = Make("PuzzleIcon", null, typeof(UISprite), typeof(UIButton));
            Label("Label", icon.transform);
            foreach (string part in new[] { "HighLight", "Perfect1", "Perfect2", "Perfect3" }) Make(part, icon.transform, typeof(UISprite)).Hidden();
            return icon;
        });
    }

    static GameObject ScoreCard()
    {
        // Banner, stamp and canvas sprites start hidden at zero scale. The NGUI part holds the
        // bonus labels, the high-score label named by CancelGame.HIGHSCORELABEL and the three
        // buttons.
        GameObject card = Make("ScoreCard", null);
        Transform t = card.transform;
        Make("ScoreCardHABG", t, typeof(SpriteRenderer)).Hidden();
        Make("ScoreCardCanvas", t, typeof(SpriteRenderer)).Hidden().transform.localScale = Vector3.zero;
        for (int i = 1; i <= 3; i++) Make("SparkleStar" + i, t, typeof(SpriteRenderer), typeof(StarAnimation), typeof(ParticleSystem)).Hidden();
        foreach (string s in new[] { "ClearedBanner", "ImpressiveBanner", "PerfectBanner", "HSStamp", "HSStampStatic" })
            Make(s, t, typeof(SpriteRenderer)).Hidden().transform.localScale = Vector3.zero;
        Transform ngui = Make("ScoreCardNGUI", t, typeof(UIWidget)).Hidden().transform;
        foreach (string s in new[] { "TimeBonusLabel", "MoveBonusLabel", "ScoreBonusLabel", CancelGame.HIGHSCORELABEL }) Label(s, ngui);
        Transform buttons = Make("ScoreCardButtons", ngui, typeof(UIWidget)).transform;
        Button("Next", buttons, s => s.LoadBoard());
        Button("ScoreCardReset", buttons, s => s.LoadBoard());
        Button("ScoreCardHome", buttons, s => s.GamePlayToMenu());
        return card;
    }

    // The tutorial's two levels: the prisoner alone, then three blocks that Block_3 up 4, Block_2
    // right 2, Block_1 down 1 and Block_0 right 4 clear.
    static GameObject TutorialPackage()
    {
        GameObject package = Make("TutorialPackage", null, typeof(TutorialController));
        Transform t = package.transform;
        Make("TutorialLevelOne", t);
        Transform two = Make("TutorialLevelTwo", t).transform;
        // Block_0, the prisoner, hangs off the package itself, so it appears in both tutorial
        // levels; the blockers belong to level two.
        TutorialBlock("Block_0", t, new Block(0, 2, 0, true, BoardData.TileKind.Prisoner, 2), "Prisoner");
        TutorialBlock("Block_1", two, new Block(3, 2, 1, false, BoardData.TileKind.Blocker, 2), "2_Vertical");
        TutorialBlock("Block_2", two, new Block(2, 4, 2, true, BoardData.TileKind.Blocker, 2), "2_Horizontal");
        TutorialBlock("Block_3", two, new Block(4, 4, 3, false, BoardData.TileKind.Blocker, 2), "2_Vertical");
        // At z -1 the hand and arrows sit in front of the blocks, which are at -0.45.
        Make("TutorialHand", t, typeof(SpriteRenderer)).Sprite("Sprites/Common/hand").At(-5, 0, -1);
        Make("TutorialArrowRight1", t, typeof(SpriteRenderer)).Hidden().At(-3, 1, -1);
        Make("TutorialArrowRight", t, typeof(SpriteRenderer)).Hidden().At(-3, 1, -1);
        Make("Tutorialpath", t, typeof(SpriteRenderer)).Hidden();
        Transform container = Make("TutorialContainer", t, typeof(UIWidget)).Hidden().transform;
        Label("TutorialLevelOneText", container, "Slide the prisoner out!");
        Label("TutorialLevelTwoText", container, "Follow the hand to clear the way.");
        Label("TutorialLevelThreeText", container, "Well done!");
        Make("CloudPopUp", container, typeof(UISprite)).Hidden().transform.localScale = Vector3.zero;
        Make("TutorialLabel", container, typeof(UILabel)).At(0, 8);
        return package;
    }

    /// <summary>
    /// Places the block over board cell (data.y, data.x) taken from ControlCenter.Instance, so this
    /// can only run once that instance exists, as when the tutorial prefab is loaded during play.
    /// The Block tag lets Show and tag lookups find it.
    /// </summary>
    static void TutorialBlock(string name, Transform parent, Block data, string sprite)
    {
        GameObject block = Make(name, parent, typeof(SpriteRenderer)).Sprite(ControlCenter.Instance.assetPath + sprite);
        block.transform.position = ControlCenter.Instance.blockPosition[data.y, data.x] + new Vector3(0, 0, -0.45f);
        block.AddComponent<BoxCollider>().isTrigger = true;
        block.AddComponent<BlockController>().blockData = data;
        block.tag = "Block";
        if (data.kind == BoardData.TileKind.Prisoner)
            block.GetComponent<BlockController>().tap_wave = Make("Tap_Wave", block.transform, typeof(ParticleEmitter));
    }
}
