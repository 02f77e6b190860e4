using System.Linq;
using UnityEngine;
using Xunit;

public class FreecellTests
{
    // seed 4: six moves that fill the four free cells and leave no move
    static readonly string[] NO_MOVE_LEFT = { "freecell", "drag 5.49 4.51 7.49 4.26", "drag 9.49 4.76 8.49 4.51", "drag 9.49 5.01 3.04 6.01",
        "drag 9.49 5.26 3.04 4.65", "drag 5.49 4.76 3.04 3.30", "drag 6.49 4.51 3.04 1.93" };

    static bool at(CScene.CEntry e, float fX, float fY) { return CScene.near(e.fX, fX) && CScene.near(e.fY, fY); }

    [Fact]
    public void game_dealsFaceUp_usesAFreeCell_movesAndScores()
    {
        // seed 1: card_27 (2 of clubs) ends the first column, card_13 (ace of spades) the fourth
        CScene oScene = CScene.play(1, "freecell");
        Assert.Equal(52, oScene.faceUp().Count);
        Assert.Equal(new[] { 7, 7, 7, 7, 6, 6, 6, 6 }, Enumerable.Range(0, 8).Select(i => oScene.cards().Count(e => CScene.near(e.fX, 4.49f + i))));

        oScene = CScene.run("drag 4.49 4.06 3.04 5.56", "drag 7.49 4.06 12.94 4.2", "drag 11.49 4.31 10.49 4.06");
        Assert.True(at(oScene.get("card_40"), 3.04f, 5.56f));
        Assert.True(at(oScene.get("card_13"), 12.94f, 4.2f));
        Assert.True(at(oScene.get("card_34"), 10.49f, 4.06f));
        Assert.Equal("3", oScene.text("moves"));
        Assert.Equal("SCORE 497", oScene.text("score"));

        // the 5 of hearts to a free cell and back onto the 6 of spades; the 2 of clubs onto the 7 of hearts goes back
        oScene = CScene.run("drag 7.49 4.31 3.04 4.2", "drag 3.04 4.2 9.49 4.06", "drag 3.04 5.56 6.49 3.81");
        Assert.True(at(oScene.get("card_4"), 9.49f, 4.06f));
        Assert.True(at(oScene.get("card_40"), 3.04f, 5.56f));
        Assert.Equal("5", oScene.text("moves"));
    }

    [Fact]
    public void theFoundationsTakeTheirSuitFromTheAce()
    {
        // seed 1, the 2 of clubs put in a free cell: the 2 of spades before its ace, the ace of spades on the hearts' place
        CScene oScene = CScene.play(1, "freecell", "drag 4.49 4.06 3.04 5.56", "drag 4.49 4.31 12.94 4.2", "drag 7.49 4.06 12.94 5.56");
        Assert.Empty(oScene.cards().Where(e => e.fX > 12));
        oScene = CScene.run("drag 7.49 4.06 12.94 4.2", "drag 4.49 4.31 12.94 4.2");
        Assert.Equal(new[] { "card_14", "card_13" }, oScene.at(12.94f, 4.2f).Select(e => e.szName));
    }

    [Fact]
    public void noMoveLeft_showsTheMessage_andAFullFreeCellTakesNoCard()
    {
        CScene oScene = CScene.play(4, NO_MOVE_LEFT);
        Assert.Equal("NO MORE MOVES AVAILABLE", oScene.text("message"));
        Assert.Equal(4, oScene.cards().Count(e => CScene.near(e.fX, 3.04f)));
        oScene = CScene.run("drag 8.49 4.51 3.04 6.01");
        Assert.True(at(oScene.get("card_35"), 8.49f, 4.06f));
        Assert.Equal("6", oScene.text("moves"));
    }

    [Fact]
    public void aRunLongerThanTheFreeCellsAllowIsRefusedWithTheHint()
    {
        // with the free cells full one card moves at a time: the jack of spades with the 10 of diamonds is refused
        CScene oScene = CScene.play(4, NO_MOVE_LEFT.Concat(new[] { "drag 8.49 4.76 4.49 3.81" }).ToArray());
        Assert.Equal("YOU CAN MOVE ONLY 1 CARDS AT ONCE", oScene.text("message"));
        Assert.True(at(oScene.get("card_23"), 8.49f, 4.31f));
        Assert.Equal("6", oScene.text("moves"));
    }

    [Fact]
    public void aLoneCardMovedPastAnEmptyColumnLandsOnItsTarget()
    {
        // seed 3: after these moves the seventh column is empty and the 2 of spades stands alone in the sixth
        CScene oScene = CScene.play(3, "freecell", "drag 9.49 4.76 12.94 4.65", "drag 9.49 5.01 5.49 4.26", "drag 9.49 5.26 3.04 6.01",
            "drag 9.49 5.51 11.49 4.51", "drag 8.49 4.76 3.04 4.65", "drag 9.49 6.01 8.49 4.76", "drag 10.49 4.76 3.04 3.30",
            "drag 10.49 5.01 7.49 4.26", "drag 10.49 5.26 8.49 4.26", "drag 10.49 5.51 12.94 3.30", "drag 10.49 5.76 3.04 1.93",
            "drag 10.49 6.01 5.49 4.01", "drag 11.49 4.51 9.49 6.01");
        Assert.Empty(oScene.cards().Where(e => CScene.near(e.fX, 10.49f)));
        oScene = CScene.run("drag 9.49 6.01 11.49 4.51");
        Assert.True(at(oScene.get("card_14"), 11.49f, 4.06f));
        Assert.Empty(oScene.cards().Where(e => CScene.near(e.fX, 10.49f) || CScene.near(e.fX, 9.49f)));
    }

    [Fact]
    public void aCardGivenAnotherIdentityShowsItsFaceAndColour()
    {
        CScene.play(1, "freecell");
        freecell.CCard oCard = freecell.CGame.s_oGame.transform.Find("Board").Find("CardContainer").Find("card_0").GetComponent<freecell.CCard>();
        oCard.changeInfo("13", 1, 1);
        oCard.instantShow();
        Assert.Equal("13", oCard.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("black", oCard.getColor());
    }
}
