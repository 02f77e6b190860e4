using System.Linq;
using UnityEngine;
using Xunit;

public class SpiderTests
{
    static int columnCards(CScene oScene) { return oScene.cards().Count(e => e.fX < 11); }

    [Fact]
    public void oneSuitGame_dealsMovesARunAndDealsARow()
    {
        CScene oScene = CScene.play(1, "spider 0");
        Assert.Equal(104, oScene.cards().Count);
        Assert.Equal(54, columnCards(oScene));
        Assert.Equal(10, oScene.faceUp().Count);
        Assert.All(oScene.cards(), e => Assert.InRange(int.Parse(e.szName.Substring(5)), 13, 25));
        Assert.Equal(new[] { "spades_suit" }, oScene.aEntry.Where(e => e.szName.EndsWith("_suit")).Select(e => e.szName));

        // the 9 of the seventh column onto the 10 of the fifth: it stays, the card under it turns
        oScene = CScene.run("drag 7.05 5.53 6.24 5.30");
        Assert.Equal(2, oScene.faceUp().Count(e => CScene.near(e.fX, 6.24f)));
        Assert.NotEqual("52", oScene.at(7.05f, 5.18f)[0].szWhat);
        Assert.Equal("1", oScene.text("moves"));
        Assert.Equal("SCORE 499", oScene.text("score"));

        // a 2 onto an ace goes back
        oScene = CScene.run("drag 5.42 5.43 9.48 5.30");
        Assert.Equal("1", oScene.text("moves"));
        Assert.Single(oScene.faceUp().Where(e => CScene.near(e.fX, 5.42f) && CScene.near(e.fY, 4.98f)));

        oScene = CScene.run("click 12.12 1.54");
        Assert.Equal(64, columnCards(oScene));
        Assert.Equal(21, oScene.faceUp().Count);
    }

    [Fact]
    public void theOtherDifficultiesDealTwoAndFourSuits()
    {
        CScene oScene = CScene.play(1, "spider 1");
        Assert.Equal(new[] { 0, 1 }, oScene.cards().Select(e => int.Parse(e.szName.Substring(5)) / 13).Distinct().OrderBy(i => i));
        Assert.Equal(new[] { "hearts_suit", "spades_suit" }, oScene.aEntry.Where(e => e.szName.EndsWith("_suit")).Select(e => e.szName));
        oScene = CScene.run("spider 2");
        Assert.Equal(new[] { 0, 1, 2, 3 }, oScene.cards().Select(e => int.Parse(e.szName.Substring(5)) / 13).Distinct().OrderBy(i => i));
        Assert.Equal(4, oScene.aEntry.Count(e => e.szName.EndsWith("_suit")));
    }

    [Fact]
    public void aRowIsNotDealtWhileAColumnIsEmpty()
    {
        CScene oScene = CScene.play(6, "spider 0", "drag 8.67 5.53 6.23 5.30", "drag 8.67 5.63 9.48 5.30", "drag 8.67 5.73 9.48 5.07",
            "drag 8.67 5.83 9.48 4.84", "drag 9.48 5.53 8.67 5.70", "drag 4.61 5.43 7.86 5.30", "drag 8.67 5.93 4.61 5.30");
        Assert.Empty(oScene.cards().Where(e => CScene.near(e.fX, 8.67f)));
        oScene = CScene.run("click 12.12 1.54");
        Assert.Equal("YOU CAN'T DEAL WHILE A COLUMN IS EMPTY", oScene.text("message"));
        Assert.Equal(50, oScene.cards().Count(e => e.fX > 12 && e.fY < 2));
    }

    [Fact]
    public void aRunOfMixedSuitsCantBePicked()
    {
        // seed 1, four suits: the 8 of hearts onto the 9 of clubs, then the 9 (with the 8) towards the 10 of diamonds
        CScene oScene = CScene.play(1, "spider 2", "drag 7.86 5.53 7.05 5.30", "drag 7.05 5.53 3.80 5.20");
        Assert.Equal(new[] { 5.08f, 4.85f }, oScene.faceUp().Where(e => CScene.near(e.fX, 7.05f)).Select(e => e.fY).OrderByDescending(y => y));
        Assert.Single(oScene.faceUp().Where(e => CScene.near(e.fX, 3.80f)));
        Assert.Equal("1", oScene.text("moves"));
    }

    [Fact]
    public void aCompletedRunGoesToAFoundationWithItsBonus()
    {
        CScene oScene = CScene.play(15, "spider 0", "drag 10.29 5.53 7.86 5.30", "drag 7.86 5.53 8.67 5.30", "drag 9.48 5.53 2.99 5.20",
            "drag 2.99 5.43 10.29 5.40", "drag 6.23 5.53 10.29 4.94", "drag 9.48 5.63 6.23 5.40", "drag 9.48 5.73 2.99 5.30",
            "drag 8.67 5.53 9.48 5.60", "drag 9.48 5.83 5.42 5.20", "drag 6.23 5.63 8.67 5.40", "drag 2.99 5.53 10.29 4.71",
            "drag 10.29 5.63 2.99 5.40", "drag 2.99 5.63 5.42 4.28", "drag 8.67 5.63 2.99 5.50", "drag 10.29 5.73 7.05 5.30");
        Assert.Empty(oScene.at(13.02f, 5.48f));
        oScene = CScene.run("drag 7.86 5.63 5.42 2.67");
        Assert.Equal(13, oScene.at(13.02f, 5.48f).Count);
        Assert.Equal("SCORE 584", oScene.text("score"));
        Assert.Equal("16", oScene.text("moves"));
    }

    [Fact]
    public void aCardGivenAnotherIdentityShowsItsFaceAndColour()
    {
        CScene.play(1, "spider 0");
        spider.CCard oCard = spider.CGame.s_oGame.transform.Find("Board").Find("CardContainer").Find("card_13").GetComponent<spider.CCard>();
        oCard.changeInfo("0", 1, 0);
        oCard.instantShow();
        Assert.Equal("0", oCard.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("red", oCard.getColor());
    }
}
