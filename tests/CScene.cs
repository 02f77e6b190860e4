using System.Collections.Generic;
using System.Globalization;
using System.Linq;

// What the host's `show` prints, one entry an object.
public class CScene
{
    public class CEntry
    {
        public string szName, szWhat;
        public float fX, fY, fZ;
    }

    public List<CEntry> aEntry = new List<CEntry>();

    // starts the host in English with a seed and runs the commands; returns the scene after them
    public static CScene play(int iSeed, params string[] aCommand)
    {
        // Application.systemLanguage reads LANG, so the texts compared are English.
        System.Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        CHost.start(iSeed);
        return run(aCommand);
    }

    // a line of moves, "X1 Y1 X2 Y2" a drag or "click X Y", separated by ';', as host commands
    public static string[] moves(string szMoves)
    {
        // The trailing ';' is trimmed so that no empty move is sent. "1 2 3 4;click 5 6" gives
        // "drag 1 2 3 4" and "click 5 6".
        return szMoves.TrimEnd(';').Split(';').Select(m => m.StartsWith("click") ? m : "drag " + m).ToArray();
    }

    public static CScene run(params string[] aCommand)
    {
        foreach (string szCommand in aCommand) CHost.command(szCommand);
        CScene oScene = new CScene();
        foreach (string szLine in CHost.show().Split('\n', System.StringSplitOptions.RemoveEmptyEntries))
        {
            // The limit of 5 keeps spaces inside the quoted text in the last field.
            string[] a = szLine.Split(' ', 5);
            oScene.aEntry.Add(new CEntry { szName = a[0], fX = f(a[1]), fY = f(a[2]), fZ = f(a[3]), szWhat = a[4] });
        }
        return oScene;
    }

    /// <summary>
    /// The invariant culture matches the dot decimals that show prints, whatever the machine's
    /// culture.
    /// </summary>
    private static float f(string sz) { return float.Parse(sz, CultureInfo.InvariantCulture); }

    public CEntry get(string szName) { return aEntry.FirstOrDefault(e => e.szName == szName); }

    /// <summary>
    /// This throws when no entry has the name, since get then returns null.
    /// </summary>
    public string text(string szName) { return get(szName).szWhat.Trim('"'); }

    // the cards lying at x, y (a stock, a foundation, a free cell), topmost first; a stock spreads by 0.01 a card
    public List<CEntry> at(float fX, float fY) { return cards().Where(e => System.Math.Abs(e.fX - fX) < 0.05f && System.Math.Abs(e.fY - fY) < 0.05f).OrderBy(e => e.fZ).ToList(); }

    public List<CEntry> cards() { return aEntry.Where(e => e.szName.StartsWith("card_")).ToList(); }

    public List<CEntry> faceUp() { return cards().Where(e => e.szWhat != "52").ToList(); }

    public static bool near(float a, float b) { return System.Math.Abs(a - b) < 0.015f; }
}
