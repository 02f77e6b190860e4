// The host: does Unity's part for the game scripts. It builds the scenes and prefabs that the scripts look up,
// runs the frame loop and turns typed commands into mouse input. It holds none of the games' rules.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Commands move the mouse in the same world units as BOARD_W and BOARD_H, because the camera is
/// centred on the board. For example, "click 6.83 3.84" lands on the board's middle. A bad or
/// missing coordinate throws from float.Parse or from the array index.
/// </summary>
public static class CHost
{
    /// <summary>
    /// Size of the board in world units. The camera, the panels' blackscreen and the message text
    /// are all placed at half of these values, which is 6.83 by 3.84.
    /// </summary>
    private const float BOARD_W = 13.66f, BOARD_H = 7.68f;

    // builds the start scene and goes to the menu, as Unity does when the game starts
    public static void start(int iSeed)
    {
        // Engine, scenes and CMain.s_oMain are cleared first, so each start builds from nothing.
        // s_oMain is read again only after the start scene, whose builder adds a CMain, has been
        // loaded.
        CEngine.reset();
        UnityEngine.SceneManagement.SceneManager.reset();
        CMain.s_oMain = null;
        // A negative seed leaves Random unseeded. Program passes -1 when no --seed is given.
        if (iSeed >= 0) UnityEngine.Random.InitState(iSeed);
        // Assets are registered before any scene, since scene builders and the scripts they start
        // load these prefabs and sheets by path.
        registerAssets();
        // Each builder runs when its scene is loaded and creates the objects by the names the
        // scripts look up.
        CEngine.registerScene("start", () =>
        {
            camera();
            GameObject oMain = node("Main", null, 0, 0, 0);
            oMain.AddComponent<CMain>();
            // The loading screen sits at the board's centre at z -9, in front of the board. Its
            // sprite is fully transparent and the object starts inactive.
            GameObject oLoading = node("LoadingScreen", oMain, BOARD_W / 2, BOARD_H / 2, -9);
            oLoading.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            oLoading.AddComponent<CLoadingScreen>();
            text("Text", oLoading, 0, 0, "");
            oLoading.SetActive(false);
            node("SoundManager", null, 0, 0, 0).AddComponent<CSoundManager>();
        });
        CEngine.registerScene("menu", () => { camera(); creditsPanel().SetActive(false); });
        // These three scenes get only a camera.
        foreach (string szName in new string[] { "mode_menu", "klondike_mode", "spider_mode" }) CEngine.registerScene(szName, () => camera());
        CEngine.registerScene("klondike_game", () => game("Klondike").AddComponent<klondike.CGame>());
        CEngine.registerScene("spider_game", () => game("Spider").AddComponent<spider.CGame>());
        CEngine.registerScene("freecell_game", () => game("Freecell").AddComponent<freecell.CGame>());
        // The start scene is loaded, then the menu is opened, then settle lets the menu's tweens
        // finish, so the first command sees a still screen.
        CEngine.loadScene("start");
        CMain.s_oMain.gotoMenu();
        settle();
    }

    // runs one command line; returns what it prints
    public static string command(string szLine)
    {
        // The line is split on spaces and tabs with empty entries dropped. A blank line prints
        // nothing and runs no frames.
        string[] a = szLine.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return "";
        switch (a[0])
        {
            // Easy mode is set only by "klondike easy". "klondike" alone or with any other word
            // turns it off, even though the setting starts true.
            case "klondike": settings.s_bEasyMode = a.Length > 1 && a[1] == "easy"; CMain.s_oMain.gotoKlondikeGame(); break;
            // "spider 2" selects difficulty 2 and "spider" alone selects 0. A word that is not an
            // integer throws FormatException.
            case "spider": settings.s_iDifficultyMode = a.Length > 1 ? int.Parse(a[1]) : 0; CMain.s_oMain.gotoSpiderGame(); break;
            case "freecell": CMain.s_oMain.gotoFreecellGame(); break;
            // A drag is three frames: press at the first point, move to the second with the button
            // neither pressed nor released, then release there.
            case "drag":
                mouse(f(a[1]), f(a[2]), true, false);
                mouse(f(a[3]), f(a[4]), false, false);
                mouse(f(a[3]), f(a[4]), false, true);
                break;
            // A click is two frames at the same point, press then release.
            case "click": mouse(f(a[1]), f(a[2]), true, false); mouse(f(a[1]), f(a[2]), false, true); break;
            // Seconds become frames at 60 per second, cut down to a whole number. "wait 0.5" runs
            // 30 frames and "wait 0.01" runs none.
            case "wait": for (int i = 0; i < (int)(f(a[1]) * 60); i++) CEngine.frame(); break;
            // show returns at once, so it runs no frames and does not settle.
            case "show": return show();
            // Only the first object with a CCreditsPanel is activated and started. If there is
            // none, nothing happens.
            case "credits":
                foreach (GameObject o in CEngine.objects())
                {
                    if (o.GetComponent<CCreditsPanel>() == null) continue;
                    o.SetActive(true);
                    o.GetComponent<CCreditsPanel>().startScene();
                    break;
                }
                break;
            case "pause": CMain.s_oMain.stopUpdate(); break;
            case "resume": CMain.s_oMain.startUpdate(); break;
            // An unknown command returns before settle, so no frames run.
            default: return "unknown command: " + a[0] + "\n";
        }
        // Every command that reaches this point waits for its animations before returning.
        settle();
        return "";
    }

    // every active object that draws: name, world x y z, then its sprite's name or its text
    public static string show()
    {
        // Lines follow the order of CEngine.objects(). For example: Text 6.83 3.84 -9.00 "".
        StringBuilder oOut = new StringBuilder();
        foreach (GameObject o in CEngine.objects())
        {
            // Objects whose parent chain is inactive are skipped too, not only those switched off
            // themselves.
            if (!o.activeInHierarchy) continue;
            SpriteRenderer oSprite = o.GetComponent<SpriteRenderer>();
            Text oText = o.GetComponent<Text>();
            if (oSprite == null && oText == null) continue;
            Vector3 p = o.transform.position;
            // A Text wins over a sprite. A renderer with no sprite shows "-".
            string szWhat = oText != null ? "\"" + oText.text + "\"" : oSprite.sprite != null ? oSprite.sprite.name : "-";
            oOut.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1:F2} {2:F2} {3:F2} {4}", o.name, p.x, p.y, p.z, szWhat));
        }
        return oOut.ToString();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same in every locale.
    /// </summary>
    private static float f(string sz) { return float.Parse(sz, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Each call is one input state and exactly one frame.
    /// </summary>
    private static void mouse(float fX, float fY, bool bDown, bool bUp)
    {
        CEngine.setMouse(fX, fY, bDown, bUp);
        CEngine.frame();
    }

    // runs frames until no tween is left (a script may start one in the frame after), at most 60 s
    private static void settle()
    {
        // Running stops after two quiet frames in a row, or after 3600 frames. A tween that ends
        // in frame 5 gives quiet frames 6 and 7, and settle stops after 7. Any running tween sets
        // the quiet count back to zero.
        for (int i = 0, iQuiet = 0; i < 3600 && iQuiet < 2; i++)
        {
            CEngine.frame();
            iQuiet = iTween.running() > 0 ? 0 : iQuiet + 1;
        }
    }

    /// <summary>
    /// The position is local to the parent. For a root object it is the world position.
    /// </summary>
    private static GameObject node(string szName, GameObject oParent, float fX, float fY, float fZ)
    {
        GameObject o = new GameObject(szName);
        if (oParent != null) o.transform.SetParent(oParent.transform);
        o.transform.localPosition = new Vector3(fX, fY, fZ);
        return o;
    }

    /// <summary>
    /// The Text goes on its own child at local z 0, so its world position is the parent's plus fX
    /// and fY.
    /// </summary>
    private static Text text(string szName, GameObject oParent, float fX, float fY, string szText)
    {
        Text oText = node(szName, oParent, fX, fY, 0).AddComponent<Text>();
        oText.text = szText;
        return oText;
    }

    /// <summary>
    /// The box is centred on the object, because its offset is left at zero.
    /// </summary>
    private static GameObject collider(GameObject o, float fW, float fH)
    {
        o.AddComponent<BoxCollider2D>().size = new Vector2(fW, fH);
        return o;
    }

    /// <summary>
    /// A button is 0.1 in front of its parent, with a 0.6 square hit box and an empty sprite
    /// renderer.
    /// </summary>
    private static GameObject button(string szName, GameObject oParent, float fX, float fY)
    {
        GameObject o = collider(node(szName, oParent, fX, fY, -0.1f), 0.6f, 0.6f);
        o.AddComponent<SpriteRenderer>();
        o.AddComponent<CGfxButton>();
        return o;
    }

    private static void camera()
    {
        // The camera is centred on the board at z -10, behind every object the scenes place.
        node("Main Camera", null, BOARD_W / 2, BOARD_H / 2, -10).AddComponent<Camera>();
    }

    // a panel over the board: general_panel in the middle, blackscreen behind it, blockpanel in front;
    // a click reaches the panel itself where bClickable, else the blackscreen stops it
    private static GameObject panel(string szName, bool bClickable)
    {
        // The panel root is at the origin, so its children are placed at the board's centre
        // directly. The clickable root collider needs an offset by the same half size.
        GameObject oPanel = node(szName, null, 0, 0, -5);
        GameObject oBlack = node("blackscreen", oPanel, BOARD_W / 2, BOARD_H / 2, 0.5f);
        oBlack.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        // A clickable panel takes clicks on its own root. Otherwise the blackscreen's full-board
        // box catches them.
        if (bClickable) collider(oPanel, BOARD_W, BOARD_H).GetComponent<BoxCollider2D>().offset = new Vector2(BOARD_W / 2, BOARD_H / 2);
        else collider(oBlack, BOARD_W, BOARD_H);
        // The blockpanel is one unit in front of the rest and starts inactive. While inactive its
        // full-board collider catches nothing.
        collider(node("blockpanel", oPanel, BOARD_W / 2, BOARD_H / 2, -1), BOARD_W, BOARD_H).SetActive(false);
        node("general_panel", oPanel, BOARD_W / 2, BOARD_H / 2, 0).AddComponent<SpriteRenderer>();
        return oPanel;
    }

    private static GameObject creditsPanel()
    {
        GameObject oPanel = panel("CreditsPanel", true);
        // This relies on panel() naming the child exactly "general_panel".
        GameObject oGeneral = oPanel.transform.Find("general_panel").gameObject;
        text("Text", node("text_title", oGeneral, 0, 1.5f, 0), 0, 0, "CREDITS");
        text("Text", node("text_expl", oGeneral, 0, 0, 0), 0, 0, "www.gartazo.com");
        button("but_exit", oGeneral, 2.5f, 2);
        // The script is added after its children exist, so any lookup it makes finds them.
        oPanel.AddComponent<CCreditsPanel>();
        return oPanel;
    }

    private static GameObject endPanel<T>() where T : Component, new()
    {
        GameObject oPanel = panel("EndPanel", true);
        GameObject oGeneral = oPanel.transform.Find("general_panel").gameObject;
        text("Text", node("title", oGeneral, 0, 1.5f, 0), 0, 0, "");
        // The score text is nested as Score, then text, then Text, and its title sits 1.5 above
        // the centre.
        text("Text", node("text", node("Score", oGeneral, 0, 0, 0), 0, 0, 0), 0, 0, "");
        oPanel.AddComponent<T>();
        return oPanel;
    }

    private static GameObject confirmPanel()
    {
        // A confirm panel is not clickable itself, so its blackscreen stops clicks from reaching
        // the game behind it.
        GameObject oPanel = panel("ConfirmPanel", false);
        GameObject oGeneral = oPanel.transform.Find("general_panel").gameObject;
        text("Text", node("text_title", oGeneral, 0, 1.5f, 0), 0, 0, "");
        text("Text", node("text_expl", oGeneral, 0, 0.5f, 0), 0, 0, "");
        button("but_negate", oGeneral, -1.5f, -1);
        button("but_confirm", oGeneral, 1.5f, -1);
        oPanel.AddComponent<CConfirmPanel>();
        return oPanel;
    }

    private static GameObject card<T>(float fW, float fH) where T : Component, new()
    {
        // Cards are created without a parent. The hit box matches the card size, which is larger
        // for Klondike than for Spider or Freecell.
        GameObject oCard = collider(new GameObject("card"), fW, fH);
        oCard.AddComponent<SpriteRenderer>();
        oCard.AddComponent<T>();
        return oCard;
    }

    private static GameObject bonusScore<T>() where T : Component, new()
    {
        GameObject oBonus = new GameObject("bonus_score");
        text("Text", oBonus, 0, 0, "");
        oBonus.AddComponent<T>();
        return oBonus;
    }

    private static void registerAssets()
    {
        CEngine.registerAsset("fonts/arialbd", new Font { name = "arialbd" });
        // Each game gets a sheet of 53 sprites under its own path.
        foreach (string szGame in new string[] { "Klondike", "Spider", "Freecell" }) CEngine.registerSheet("sprites/" + szGame + "/cards", 53);
        CEngine.registerPrefab("prefab/Klondike/card", () => card<klondike.CCard>(0.86f, 1.34f));
        CEngine.registerPrefab("prefab/Spider/card", () => card<spider.CCard>(0.76f, 1.16f));
        CEngine.registerPrefab("prefab/Freecell/card", () => card<freecell.CCard>(0.76f, 1.16f));
        // The unprefixed bonus_score path builds Klondike's version.
        CEngine.registerPrefab("prefab/bonus_score", () => bonusScore<klondike.CBonusScore>());
        CEngine.registerPrefab("prefab/Spider/bonus_score", () => bonusScore<spider.CBonusScore>());
        CEngine.registerPrefab("prefab/Klondike/EndPanel", () => endPanel<klondike.CEndPanel>());
        CEngine.registerPrefab("prefab/Spider/EndPanel", () => endPanel<spider.CEndPanel>());
        CEngine.registerPrefab("prefab/Freecell/EndPanel", () => endPanel<freecell.CEndPanel>());
        CEngine.registerPrefab("prefab/ConfirmPanel", () => confirmPanel());
    }

    // a game scene: the game object with its Board, and the interface; the caller adds the game's CGame
    private static GameObject game(string szGame)
    {
        camera();
        GameObject oGame = node("Game", null, 0, 0, 0);
        GameObject oBoard = node("Board", oGame, 0, 0, 0);
        node("CardContainer", oBoard, 0, 0, 0);
        // The Klondike deck area is at a fixed spot at z -3. Spider's is at the origin at z -1.
        if (szGame == "Klondike") collider(node("DeckClickArea", oBoard, 3.12f, 5.37f, -3), 0.86f, 1.34f).AddComponent<CClickArea>();
        if (szGame == "Spider")
        {
            collider(node("DeckClickArea", oBoard, 0, 0, -1), 0.76f, 1.16f).AddComponent<CClickArea>();
            GameObject oSuits = node("Suits", oBoard, 0, 0, 0.5f);
            string[] aSuit = { "hearts_suit", "spades_suit", "diamonds_suit", "clubs_suit" };
            // The four suits form a 2 by 2 grid. For example, i=0 is at (12.12, 5.48), i=1 at
            // (13.02, 5.48), i=2 at (12.12, 4.18) and i=3 at (13.02, 4.18).
            for (int i = 0; i < 4; i++) node(aSuit[i], oSuits, 12.12f + (i % 2) * 0.9f, 5.48f - (i / 2) * 1.3f, 0).AddComponent<SpriteRenderer>();
        }
        GameObject oInterface = node("Interface", null, 0, 0, -3);
        text("score", oInterface, 1.2f, 7.3f, "");
        // Klondike's second line is named "time" and the others "moves", matching the names each
        // CInterface passes to _getText.
        text(szGame == "Klondike" ? "time" : "moves", oInterface, 1.2f, 6.9f, "");
        text("message", oInterface, BOARD_W / 2, 0.4f, "");
        button("but_restart", oInterface, 12.4f, 7.3f);
        button("but_exit", oInterface, 13.2f, 7.3f);
        // The interface script is added after its texts and buttons exist, since its Awake finds
        // them by name.
        if (szGame == "Klondike") oInterface.AddComponent<klondike.CInterface>();
        if (szGame == "Spider") oInterface.AddComponent<spider.CInterface>();
        if (szGame == "Freecell") oInterface.AddComponent<freecell.CInterface>();
        return oGame;
    }
}
