using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary>
/// The game's scenes, in build order, each made by a builder the way its scene file would make it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Slot spacing on the board: neighbours are 100 apart, so rows are 100 * sqrt(3) / 2 apart.
    /// </summary>
    public const float SlotWidth = 100f;
    public const float RowHeight = 86.6f;

    public static void Register()
    {
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Empty", () => { });
        Engine.RegisterScene(Make7_SceneName.Home, Home);
        Engine.RegisterScene(Make7_SceneName.Level, Level);
        Engine.RegisterScene(Make7_SceneName.InGame_Classic, () => Game(5, 5));
        Engine.RegisterScene(Make7_SceneName.InGame_Bigger, () => Game(7, 7));
        Engine.RegisterScene(Make7_SceneName.InGame_Boom, () => Game(7, 7));
    }

    // ---------------------------------------------------------------- Loading

    private static void Loading()
    {
        Transform canvas = Canvas("LoadingCanvas");
        Text("LoadingText", canvas, "Loading...");
        Image bar = Image("LoadingBar", canvas, 0, -100, 600, 40);
        Set(new GameObject("LoadingScene").AddComponent<LoadingScene>(), "_sceneName", Make7_SceneName.Home, "_PercentImage", bar);

        // The objects below keep themselves across scenes.
        GameObject popupCanvas = UI("PopupCanvas", null, 0, 0, Screen.width, Screen.height);
        popupCanvas.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        popupCanvas.AddComponent<Canvas>();
        Set(popupCanvas.AddComponent<PopupManager>(), "_basePopups", new BasePopup[]
        {
            OptionPopup(), ConfirmPopup(), MessagePopup(), ShopPopup(), NoCoinPopup(), RatingPopup(),
            EndGamePopup(), GetCoinPopup(), ExitPopup()
        });

        Make7_GameSound sound = new GameObject("GameSound").AddComponent<Make7_GameSound>();
        foreach (string field in new[] { "_background", "_popupShow", "_pickupCell", "_dropCell", "_addCell", "_groupCell",
            "_newCell", "_combo", "_trash", "_rotate", "_boom", "_endGame", "_pressButton", "_getCoin" })
        {
            Set(sound, field, Clip(field.Substring(1)));
        }

        Set(new GameObject("AdmobBanner").AddComponent<AdmobBannerHelper>(),
            "_bannerViewId", "banner-unit-id", "_adPosition", GoogleMobileAds.Api.AdPosition.Bottom);
        Set(new GameObject("AdmobInterstitial").AddComponent<AdmobInterstitialHelper>(), "_id", "interstitial-unit-id");
        Set(new GameObject("AdmobVideo").AddComponent<AdmobVideoHelper>(), "_id", "rewarded-video-unit-id");
        Set(new GameObject("AppRate").AddComponent<AppRate>(), "_bundleIndentifier", "com.example.make7");
        new GameObject("Controller").AddComponent<Make7_Controller>();
        Set(new GameObject("LoadScenePhase").AddComponent<LoadScenePhase>(), "_effects", new BaseEffect[0]);
    }

    /// <summary>
    /// A popup template: the popup on the root, its content on a "Panel" child that starts hidden
    /// and shows and hides with a scale effect, as BasePopup's Show and Hide expect.
    /// </summary>
    private static T Popup<T>(string name, string title, out Transform panel, out Text titleText) where T : BasePopup
    {
        GameObject root = Prefab(name, Screen.width, Screen.height);
        GameObject content = Image(name + "Panel", root.transform, 0, 0, 900, 1000).gameObject;
        content.AddComponent<ScaleShowEffect>();
        content.SetActive(false);
        panel = content.transform;
        titleText = Text(name + "Title", panel, title, 0, 400);
        return root.AddComponent<T>();
    }

    private static BasePopup OptionPopup()
    {
        Make7_OptionPopup popup = Popup<Make7_OptionPopup>("OptionPopup", "Options", out Transform panel, out _);
        Button more = Button("OptionMoreButton", panel, "More games", 0, -200);
        Set(more.gameObject.AddComponent<PublisherButton>(), "_button", more);
        Set(popup,
            "_homeButton", Button("OptionHomeButton", panel, "Home", 0, 200),
            "_resetButton", Button("OptionResetButton", panel, "Restart", 0, 50),
            "_tutorialButton", Button("OptionTutorialButton", panel, "Tutorial", 0, -50),
            "_moreButton", more,
            "_closeButton", Button("OptionCloseButton", panel, "Close", 0, -350));
        return popup;
    }

    private static BasePopup ConfirmPopup()
    {
        ConfirmPopup popup = Popup<ConfirmPopup>("ConfirmPopup", "", out Transform panel, out Text title);
        Set(popup,
            "_titleText", title,
            "_contentText", Text("ConfirmContent", panel, "", 0, 100, 800, 200),
            "_yesButton", Button("ConfirmYesButton", panel, "Yes", -200, -300),
            "_noButton", Button("ConfirmNoButton", panel, "No", 200, -300));
        return popup;
    }

    private static BasePopup MessagePopup()
    {
        MessagePopup popup = Popup<MessagePopup>("MessagePopup", "", out Transform panel, out Text title);
        Set(popup,
            "_titleText", title,
            "_contentText", Text("MessageContent", panel, "", 0, 100, 800, 200),
            "_closeButton", Button("MessageCloseButton", panel, "OK", 0, -300));
        return popup;
    }

    private static BasePopup ShopPopup()
    {
        Make7_ShopPopup popup = Popup<Make7_ShopPopup>("ShopPopup", "Shop", out Transform panel, out _);
        CoinPack(panel, 100, 250);
        CoinPack(panel, 500, 100);
        GameObject removeAds = UI("RemoveAdsItem", panel, 0, -50, 800, 120);
        Set(removeAds.AddComponent<Make7_RemoveAdsItem>(), "_buyButton", StoreButton("RemoveAdsButton", removeAds.transform, "Remove ads", "make7.removeads"));
        GameObject doubleCoins = UI("DoubleCoinsItem", panel, 0, -170, 800, 120);
        Set(doubleCoins.AddComponent<Make7_DuplicateCoinItem>(), "_buyButton", StoreButton("DoubleCoinsButton", doubleCoins.transform, "Double coins", "make7.doublecoins"));
        GameObject free = UI("FreeCoinItem", panel, 0, -290, 800, 120);
        Set(free.AddComponent<Make7_FreeCoin>(), "_button", Button("FreeCoinButton", free.transform, "Free coins (video)"), "_coin", 5);
        Set(popup, "_closeButton", Button("ShopCloseButton", panel, "Close", 0, -420));
        return popup;
    }

    private static void CoinPack(Transform panel, int coin, float y)
    {
        GameObject item = UI("Coins" + coin + "Item", panel, 0, y, 800, 120);
        Set(item.AddComponent<Make7_ShopItem>(),
            "_coin", coin,
            "_coinText", Text("Coins" + coin + "Text", item.transform, "", -200, 0, 300, 100),
            "_buyButton", StoreButton("Coins" + coin + "Button", item.transform, "Buy", "make7.coins" + coin));
    }

    /// <summary>
    /// A button that buys a store product when clicked.
    /// </summary>
    private static IAPButton StoreButton(string name, Transform parent, string label, string productId)
    {
        IAPButton buy = Button(name, parent, label, 200).gameObject.AddComponent<IAPButton>();
        buy.productId = productId;
        return buy;
    }

    private static BasePopup NoCoinPopup()
    {
        NoCoinPopup popup = Popup<NoCoinPopup>("NoCoinPopup", "Not enough coins", out Transform panel, out _);
        Set(popup,
            "_gotoShopButton", Button("GoToShopButton", panel, "Shop", -200, -300),
            "_closeButton", Button("NoCoinCloseButton", panel, "Close", 200, -300));
        return popup;
    }

    private static BasePopup RatingPopup()
    {
        RatingPopup popup = Popup<RatingPopup>("RatingPopup", "Do you like Make 7? Rate it!", out Transform panel, out _);
        Set(popup,
            "_yesButton", Button("RateYesButton", panel, "Rate", -200, -300),
            "_noButton", Button("RateNoButton", panel, "Later", 200, -300));
        return popup;
    }

    private static BasePopup EndGamePopup()
    {
        Make7_EndGamePopup popup = Popup<Make7_EndGamePopup>("EndGamePopup", "Game over", out Transform panel, out _);
        Text doubled = Text("DoubleCoinsMark", panel, "x2", 300, -50);
        Set(popup,
            "_modeText", Text("EndModeText", panel, "", 0, 300),
            "_scoreBox", ValueBox("EndScoreText", panel, 0, 150),
            "_bestScoreBox", ValueBox("EndBestScoreText", panel, 0, 50),
            "_resultBox", ValueBox("EndCoinText", panel, 0, -50),
            "_duplicateObject", doubled.gameObject,
            "_resetButton", Button("PlayAgainButton", panel, "Play again", 0, -200),
            "_homeButton", Button("EndHomeButton", panel, "Home", -200, -350),
            "_leaderboardButton", Button("EndLeaderboardButton", panel, "Leaderboard", 200, -350));
        return popup;
    }

    private static BasePopup GetCoinPopup()
    {
        Make7_GetCoinPopup popup = Popup<Make7_GetCoinPopup>("GetCoinPopup", "You got coins", out Transform panel, out _);
        Set(popup, "_valueBox", ValueBox("GetCoinText", panel, 0, 0, "+{0}"));
        return popup;
    }

    private static BasePopup ExitPopup()
    {
        Make7_ExitPopup popup = Popup<Make7_ExitPopup>("ExitPopup", "Quit the game?", out Transform panel, out _);
        Button quit = Button("QuitButton", panel, "Quit", -200, -300);
        Set(quit.gameObject.AddComponent<QuitAppButton>(), "_button", quit);
        Set(popup, "_closeButton", Button("ExitCloseButton", panel, "Back", 200, -300));
        return popup;
    }

    // ---------------------------------------------------------------- Home

    private static void Home()
    {
        Transform canvas = Canvas("HomeCanvas");
        Transform area = Stretched("SafeArea", canvas).transform;
        Set(area.gameObject.AddComponent<ChangeRectBanner>(), "_canvas", canvas.GetComponent<Canvas>());

        Text("TitleText", area, "Make 7", 0, 700);
        HomeView view = new GameObject("HomeView").AddComponent<HomeView>();
        Set(view,
            "_playButton", Button("PlayButton", area, "Play", 0, 300),
            "_optionButton", Button("OptionButton", area, "Options", 400, 850, 150),
            "_leaderboardButton", Button("LeaderboardButton", area, "Leaderboard", -400, 850, 150));

        // Buttons wired to the view in the scene, as click listeners set in the editor.
        Button classic = Button("ClassicButton", area, "Classic", 0, 150);
        classic.onClick.AddListener(view.PlayClassicMode);
        GameObject bigger = UI("BiggerMode", area, 0, 0, 300, 100);
        Button play = Button("BiggerButton", bigger.transform, "Bigger");
        play.onClick.AddListener(view.PlayBiggerMode);
        Button unlock = Button("UnlockBiggerButton", bigger.transform, "Bigger (review to unlock)");
        unlock.onClick.AddListener(view.UnlockBiggerMode);
        Set(bigger.AddComponent<Make7_ReviewToUnlock>(), "_unlock", play.gameObject, "_lock", unlock.gameObject);

        Set(UI("CoinBox", area, 0, 850).AddComponent<CoinBox>(), "_valueBox", ValueBox("CoinText", area, 0, 850));
        BestScore(area, "ClassicBestText", Make7_GameMode.Make7_GameModeId.Classic, -300);
        BestScore(area, "BiggerBestText", Make7_GameMode.Make7_GameModeId.Bigger, -380);
        BestScore(area, "BombBestText", Make7_GameMode.Make7_GameModeId.Bomb, -460);

        Button sound = Button("SoundButton", area, "Sound", -400, -650, 150);
        Set(sound.gameObject.AddComponent<ControlSoundButton>(), "_button", sound, "_disableObject", Text("SoundOffText", sound.transform, "off", 0, -60).gameObject);
        Button notification = Button("NotificationButton", area, "Notifications", -200, -650, 150);
        Set(notification.gameObject.AddComponent<ControlNotificationButton>(), "_button", notification,
            "_disableObject", Text("NotificationOffText", notification.transform, "off", 0, -60).gameObject);
        Control<RatingButton>(Button("RateButton", area, "Rate", 0, -650, 150));
        Control<PublisherButton>(Button("MoreGamesButton", area, "More games", 200, -650, 150));
        Control<OpenFacebookPageButtonControl>(Button("FacebookButton", area, "Facebook", 400, -650, 150));
        Control<OpenShopButtonControl>(Button("ShopButton", area, "Shop", 0, -800));
    }

    private static void BestScore(Transform parent, string name, Make7_GameMode.Make7_GameModeId id, float y)
    {
        ValueBox box = ValueBox(name, parent, 0, y);
        Set(box.gameObject.AddComponent<Make7_BestScoreBox>(), "_id", id, "_score", box);
    }

    private static void Control<T>(Button button) where T : BaseButtonControl
    {
        Set(button.gameObject.AddComponent<T>(), "_button", button);
    }

    // ---------------------------------------------------------------- Level

    private static void Level()
    {
        Transform canvas = Canvas("LevelCanvas");
        Text("LevelTitleText", canvas, "Select a mode", 0, 800);
        Transform content = UI("Content", canvas, 0, 0, 900, 1400).transform;
        GameObject rate = UI("RateGift", content, 0, -500, 800, 200);
        Text("RateGiftText", rate.transform, "Rate us for 20 coins", 0, 50, 800);

        Set(new GameObject("LevelView").AddComponent<LevelView>(),
            "_homeButton", Button("HomeButton", canvas, "Home", -400, 850, 150),
            "_baseLevelItem", LevelItem(),
            "_contentTransform", content,
            "_baseLineTransform", Prefab("Line", 800, 4).transform,
            "_endTransform", Prefab("End", 800, 100).transform,
            "_rateTransform", rate.transform,
            "_rateButton", Button("RateGiftButton", rate.transform, "Get 20 coins", 0, -50));
    }

    private static Make7_LevelItem LevelItem()
    {
        GameObject root = Prefab("LevelItem", 800, 300);
        Image logo = Image("Logo", root.transform, -300, 0, 150, 150);
        Text name = Text("ModeNameText", root.transform, "", 0, 80);
        Transform unlocked = UI("Unlocked", root.transform, 0, -50, 800, 150).transform;
        Transform locked = UI("Locked", root.transform, 0, -50, 800, 150).transform;
        Set(root.AddComponent<Make7_LevelItem>(),
            "_logoImage", logo,
            "_logos", new[] { Sprite("ClassicLogo"), Sprite("BiggerLogo"), Sprite("BombLogo") },
            "_nameGameText", name,
            "_unlockObject", unlocked.gameObject,
            "_playButton", Button("PlayModeButton", unlocked, "Play"),
            "_lockObject", locked.gameObject,
            "_contentLockText", Text("LockText", locked, "", -200, 0, 300),
            "_priceValueBox", ValueBox("PriceText", locked, 0, 0, "{0} coins"),
            "_unlockButton", Button("UnlockModeButton", locked, "Unlock", 250, 0));
        return root.GetComponent<Make7_LevelItem>();
    }

    // ---------------------------------------------------------------- Make7_Classic, Make7_Bigger, Make7_Boom

    /// <summary>
    /// A game board of width x height slots. Slot (x, y) sits at row y from the top, odd rows half
    /// a slot to the right, so the six neighbours Make7_Matrix.FindRound lists are 100 units away.
    /// </summary>
    private static void Game(int width, int height)
    {
        Transform canvas = Canvas("GameCanvas");

        GameObject board = UI("Board", canvas, 0, 50, 800, 800);
        List<Make7_Place> places = new List<Make7_Place>();
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                Vector2 p = SlotPosition(x, y, width, height);
                Image image = Image("Place_" + x + "_" + y, board.transform, p.x, p.y);
                image.color = new Color(0.85f, 0.85f, 0.85f, 1f);
                Make7_Place place = image.gameObject.AddComponent<Make7_Place>();
                Set(place, "_image", image);
                places.Add(place);
            }
        }
        Set(board.AddComponent<Make7_GroupView>(), "_places", places, "_baseMake7Cell", CellTemplate());

        GameObject tray = UI("Tray", canvas, 0, -700, 200, 200);
        GameObject marker = Image("TrayMarker", tray.transform, 0, 0, 200, 120).gameObject;
        Make7_CellPlace cellPlace = tray.AddComponent<Make7_CellPlace>();
        Set(cellPlace, "_placeObject", marker);

        Button trash = Button("TrashButton", canvas, "Trash (5 coins)", 350, -700, 250);
        Set(new GameObject("Game").AddComponent<Make7_Game>(),
            "_colors", new[]
            {
                new Color(0.9f, 0.9f, 0.9f), new Color(0.35f, 0.7f, 0.95f), new Color(0.4f, 0.8f, 0.4f),
                new Color(0.95f, 0.8f, 0.3f), new Color(0.95f, 0.55f, 0.25f), new Color(0.9f, 0.3f, 0.3f),
                new Color(0.75f, 0.35f, 0.85f), new Color(0.2f, 0.2f, 0.25f), new Color(0.5f, 0.5f, 0.5f)
            },
            "_baseGroupCell", Prefab("Piece", 200, 100).AddComponent<Make7_GroupCell>(),
            "_cellPlace", cellPlace,
            "_trashTransform", trash.transform,
            "_trashButton", trash,
            "_destroyButton", Button("DestroyButton", canvas, "Destroy (10 coins)", -350, -700, 250),
            "_optionButton", Button("OptionButton", canvas, "Options", 400, 850, 150),
            "_scoreBox", ValueBox("ScoreText", canvas, -200, 750, "Score {0}"),
            "_bestScoreBox", ValueBox("BestScoreText", canvas, 200, 750, "Best {0}"),
            "_baseBomb", BombTemplate(),
            "_baseDestroyCell", DestroyCellTemplate(),
            "_trashPrice", 5,
            "_destroyPrice", 10);

        EffectManager(canvas);
    }

    /// <summary>
    /// Local position of slot (x, y) under the board.
    /// </summary>
    public static Vector2 SlotPosition(int x, int y, int width, int height)
    {
        float px = (x - (width - 1) / 2f) * SlotWidth + (y % 2 == 1 ? SlotWidth / 2 : 0f);
        float py = ((height - 1) / 2f - y) * RowHeight;
        return new Vector2(px, py);
    }

    private static Make7_Cell CellTemplate()
    {
        GameObject root = Prefab("Cell");
        Image shadow = Image("CellShadow", root.transform, 0, -8);
        Image image = root.AddComponent<Image>();
        image.sprite = Sprite("Cell");
        Make7_Cell cell = root.AddComponent<Make7_Cell>();
        Set(cell,
            "_image", image,
            "_shadowImage", shadow,
            "_valueText", Text("CellValue", root.transform, "", 0, 0, 100, 100),
            "_normalSprite", image.sprite,
            "_maxSprite", Sprite("MaxCell"));
        return cell;
    }

    private static Make7_Bomb BombTemplate()
    {
        GameObject root = Prefab("Bomb");
        root.AddComponent<Image>().sprite = Sprite("Bomb");
        Make7_Bomb bomb = root.AddComponent<Make7_Bomb>();
        Set(bomb, "_timeText", Text("BombTimeText", root.transform, "", 0, 0, 100, 100), "_rigidbody2D", root.AddComponent<Rigidbody2D>());
        return bomb;
    }

    private static Make7_DestroyCell DestroyCellTemplate()
    {
        GameObject root = Prefab("DestroyCell");
        root.AddComponent<Image>().sprite = Sprite("DestroyCell");
        Button button = root.AddComponent<Button>();
        Make7_DestroyCell destroy = root.AddComponent<Make7_DestroyCell>();
        Set(destroy, "_destroyButton", button);
        return destroy;
    }

    private static void EffectManager(Transform canvas)
    {
        GameObject score = Prefab("ScoreEffect");
        Set(score.AddComponent<ScoreEffect>(), "_scoreText", Text("ScoreEffectText", score.transform, "", 0, 0, 150, 60));

        GameObject cell = Prefab("CellEffect");
        Image cellImage = cell.AddComponent<Image>();
        Image tail = Image("CellEffectTail", cell.transform, -50, 0);
        Set(cell.AddComponent<Make7_CellEffect>(), "_images", new[] { cellImage, tail }, "_tailObject", tail.gameObject);

        GameObject combo = Prefab("ComboEffect");
        Set(combo.AddComponent<Make7_ComboEffect>(),
            "_valueText", Text("ComboText", combo.transform, "", 0, 0, 200, 80), "_canvasGroup", combo.AddComponent<CanvasGroup>());

        GameObject next = Prefab("NextValueEffect");
        Set(next.AddComponent<Make7_NextValueEffect>(), "_text", Text("NextValueText", next.transform, "", 0, 0, 100, 100));

        GameObject allow = Prefab("PlaceAllowEffect");
        allow.AddComponent<Image>();

        Set(UI("Effects", canvas, 0, 0, Screen.width, Screen.height).AddComponent<Make7_EffectManager>(),
            "_baseScoreEffect", score.GetComponent<ScoreEffect>(),
            "_baseCellEffect", cell.GetComponent<Make7_CellEffect>(),
            "_baseNewCellEffect", Prefab("NewCellEffect"),
            "_baseMaxCellEffect", Prefab("MaxCellEffect").AddComponent<Make7_MaxCellEffect>(),
            "_baseComboEffect", combo.GetComponent<Make7_ComboEffect>(),
            "_basePlaceAllowEffect", allow.AddComponent<Make7_PlaceAllowEffect>(),
            "_baseNextValueEffect", next.GetComponent<Make7_NextValueEffect>());
    }
}
