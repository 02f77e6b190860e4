using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts a game with CScene.play and feeds it more commands with CScene.run, so each
/// assert sees the state left by all commands sent before it.
/// </summary>
public class FreecellTests
{
    // seed 4: seven moves that put the aces of hearts and diamonds up, fill the four free cells and leave no move,
    // though the 2 of spades ends the second column
    static readonly string[] NO_MOVE_LEFT = { "freecell", "drag 11.49 4.51 12.94 5.76", "drag 4.49 4.26 3.04 5.76", "drag 4.49 4.51 3.04 4.40",
        "drag 8.49 4.51 3.04 3.05", "drag 8.49 4.76 12.94 3.05", "drag 11.49 4.76 3.04 1.68", "drag 11.49 5.01 5.49 4.01" };

    // seed 3: moves that leave the seventh column empty and the 9 of clubs alone in the sixth
    const string SEED_3_LONE_CARD =
        "9.49 4.51 12.94 4.40;10.49 4.51 3.04 5.76;10.49 4.76 7.49 4.01;10.49 5.01 5.49 4.01;10.49 5.26 12.94 3.05;" +
        "10.49 5.51 3.04 4.40;10.49 5.76 9.49 4.51;3.04 5.76 10.49 5.76;3.04 4.40 10.49 5.51;11.49 4.51 9.49 4.26;" +
        "11.49 4.76 3.04 5.76;8.49 4.51 11.49 4.76;3.04 5.76 11.49 4.51;8.49 4.76 4.49 4.01;7.49 4.01 3.04 5.76;" +
        "7.49 4.26 8.49 4.76;3.04 5.76 8.49 4.51;5.49 4.01 7.49 4.26;5.49 4.26 3.04 5.76;5.49 4.51 12.94 3.05;" +
        "9.49 4.26 12.94 3.05;4.49 4.01 11.49 4.26;4.49 4.26 3.04 4.40;4.49 4.51 3.04 3.05;4.49 4.76 5.49 4.51;" +
        "3.04 3.05 4.49 4.76;6.49 4.26 5.49 4.26;6.49 4.51 3.04 3.05;6.49 4.76 7.49 4.01;3.04 4.40 6.49 4.76;" +
        "3.04 3.05 6.49 4.51;8.49 4.51 3.04 4.40;8.49 4.76 3.04 3.05;8.49 5.01 7.49 3.76;3.04 3.05 7.49 3.51;" +
        "3.04 4.40 7.49 3.26;5.49 4.26 3.04 4.40;5.49 4.51 8.49 5.01;3.04 4.40 8.49 4.76;5.49 4.76 3.04 4.40;" +
        "5.49 5.01 12.94 3.05;4.49 4.76 3.04 3.05;4.49 5.01 12.94 3.05;4.49 5.26 8.49 4.51;4.49 5.51 3.04 1.68;" +
        "4.49 5.76 12.94 5.76;7.49 3.26 12.94 5.76;10.49 5.51 4.49 5.76;10.49 5.76 8.49 4.26;4.49 5.76 8.49 4.01;" +
        "9.49 4.51 4.49 5.76;9.49 4.76 10.49 5.76;3.04 3.05 10.49 5.51;9.49 5.01 3.04 3.05;9.49 5.26 12.94 4.40;" +
        "7.49 3.51 12.94 4.40;4.49 5.76 12.94 4.40;3.04 1.68 12.94 4.40;9.49 5.51 4.49 5.76;9.49 5.76 6.49 4.26;" +
        "3.04 5.76 6.49 4.01;10.49 5.51 9.49 5.76;10.49 5.76 4.49 5.51;9.49 5.76 4.49 5.26;11.49 4.26 9.49 5.76";

    /// <summary>
    /// Positions are floats, so both coordinates are compared through CScene.near rather than with
    /// ==.
    /// </summary>
    static bool at(CScene.CEntry e, float fX, float fY) { return CScene.near(e.fX, fX) && CScene.near(e.fY, fY); }

    [Fact]
    public void game_dealsFaceUp_usesAFreeCell_movesAndScores()
    {
        // seed 1: card_40 (2 of clubs) ends the first column, over card_14 (2 of spades) and card_39 (ace of clubs)
        CScene oScene = CScene.play(1, "freecell");
        Assert.Equal(52, oScene.faceUp().Count);
        // There are eight columns at x = 4.49 + i, so the fourth sits at 7.49. The 52 cards fill
        // them as 7, 7, 7, 7, 6, 6, 6, 6 (4 × 7 + 4 × 6).
        Assert.Equal(new[] { 7, 7, 7, 7, 6, 6, 6, 6 }, Enumerable.Range(0, 8).Select(i => oScene.cards().Count(e => CScene.near(e.fX, 4.49f + i))));

        oScene = CScene.run("drag 4.49 4.26 3.04 5.76", "drag 4.49 4.51 3.04 4.40", "drag 4.49 4.76 12.94 1.68", "drag 11.49 4.51 10.49 4.26");
        // A card is recorded 0.2 below the point it is dropped or grabbed at: dropped at 3.04
        // 5.76, it lies at 3.04 5.56.
        Assert.True(at(oScene.get("card_40"), 3.04f, 5.56f));
        Assert.True(at(oScene.get("card_39"), 12.94f, 1.48f));
        Assert.True(at(oScene.get("card_34"), 10.49f, 4.06f));
        Assert.Equal("4", oScene.text("moves"));
        Assert.Equal("SCORE 496", oScene.text("score"));

        // the 5 of spades to a free cell and back onto the 6 of hearts; the 2 of spades onto the 6 of spades goes back
        oScene = CScene.run("drag 11.49 4.51 3.04 3.05", "drag 3.04 3.05 6.49 4.26", "drag 3.04 4.40 9.49 4.51");
        Assert.True(at(oScene.get("card_17"), 6.49f, 3.81f));
        // The refused drop sends the 2 of spades back to its free cell. Only the two accepted
        // drags count, taking the moves from 4 to 6.
        Assert.True(at(oScene.get("card_14"), 3.04f, 4.2f));
        Assert.Equal("6", oScene.text("moves"));
    }

    [Fact]
    public void theFoundationsTakeTheirSuitFromTheAce()
    {
        // seed 1, the 2 of clubs put in a free cell: the 2 of spades before its ace; it goes to a free cell too, and the
        // ace of clubs on the hearts' place
        CScene oScene = CScene.play(1, "freecell", "drag 4.49 4.26 3.04 5.76", "drag 4.49 4.51 12.94 4.40", "drag 4.49 4.51 3.04 4.40",
            "drag 4.49 4.76 12.94 5.76");
        // Both drops onto the foundations at x 12.94 were refused, so no card lies there yet.
        Assert.Empty(oScene.cards().Where(e => e.fX > 12));
        oScene = CScene.run("drag 4.49 4.76 12.94 1.68", "drag 3.04 5.76 12.94 1.68");
        // The 2 of clubs is listed before the ace it was put on, so at gives the top card first.
        Assert.Equal(new[] { "card_40", "card_39" }, oScene.at(12.94f, 1.48f).Select(e => e.szName));
    }

    [Fact]
    public void noMoveLeft_showsTheMessage_andAFullFreeCellTakesNoCard()
    {
        CScene oScene = CScene.play(4, NO_MOVE_LEFT);
        Assert.Equal("NO MORE MOVES AVAILABLE", oScene.text("message"));
        // Four cards at x 3.04 means every free cell is taken.
        Assert.Equal(4, oScene.cards().Count(e => CScene.near(e.fX, 3.04f)));
        oScene = CScene.run("drag 11.49 5.26 3.04 5.76");
        // The drop on a full free cell is refused: card_35 stays 0.2 below where it was grabbed,
        // and the count stays at 7.
        Assert.True(at(oScene.get("card_35"), 11.49f, 5.06f));
        Assert.Equal("7", oScene.text("moves"));
    }

    [Fact]
    public void aRunLongerThanTheFreeCellsAllowIsRefusedWithTheHint()
    {
        // with the free cells full one card moves at a time: the 3 of diamonds with the 2 of spades is refused
        CScene oScene = CScene.play(4, NO_MOVE_LEFT.Concat(new[] { "drag 5.49 4.61 7.49 4.36" }).ToArray());
        // The count goes into TEXT_HINT as it is, so a single card still reads CARDS.
        Assert.Equal("YOU CAN MOVE ONLY 1 CARDS AT ONCE", oScene.text("message"));
        Assert.True(at(oScene.get("card_28"), 5.49f, 4.06f));
        Assert.Equal("7", oScene.text("moves"));
    }

    [Fact]
    public void aLoneCardMovedPastAnEmptyColumnLandsOnItsTarget()
    {
        CScene oScene = CScene.play(3, new[] { "freecell" }.Concat(CScene.moves(SEED_3_LONE_CARD)).ToArray());
        Assert.Empty(oScene.cards().Where(e => CScene.near(e.fX, 10.49f)));
        // The lone card from x 9.49 crosses the empty column at 10.49 and must land at 11.49,
        // leaving both columns empty.
        oScene = CScene.run("drag 9.49 5.76 11.49 4.26");
        Assert.True(at(oScene.get("card_47"), 11.49f, 4.06f));
        Assert.Empty(oScene.cards().Where(e => CScene.near(e.fX, 10.49f) || CScene.near(e.fX, 9.49f)));
    }

    [Fact]
    public void aCardGivenAnotherIdentityShowsItsFaceAndColour()
    {
        CScene.play(1, "freecell");
        freecell.CCard oCard = freecell.CGame.s_oGame.transform.Find("Board").Find("CardContainer").Find("card_0").GetComponent<freecell.CCard>();
        oCard.changeInfo("13", 1, 1);
        // The sprite is read only after instantShow, and it is expected to take the name given to
        // changeInfo.
        oCard.instantShow();
        Assert.Equal("13", oCard.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("black", oCard.getColor());
    }
}
