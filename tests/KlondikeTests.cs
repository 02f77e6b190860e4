using System.Linq;
using UnityEngine;
using Xunit;

public class KlondikeTests
{
    // seed 1: card_0 (ace of hearts) lies on top of the fourth column, card_2 (3 of hearts) alone in the first,
    // card_42 (4 of clubs) on top of the sixth; the stock turns card_21 (9 of spades) first, card_38 (king of diamonds) sixth
    const float STOCK_X = 3.12f, STOCK_Y = 5.37f;

    // seed 1, normal: moves that play 22 of the 24 stock cards and turn the stock through, leaving card_34 (9 of
    // diamonds) and card_4 (5 of hearts); "X1 Y1 X2 Y2" is a drag
    const string NORMAL_SEED_1_TWO_LEFT =
        "6.24 5.38 11.79 4.83;9.57 5.16 12.90 4.72;7.35 5.27 9.57 5.38;click 3.12 5.37;4.63 5.17 7.35 5.38;" +
        "12.90 5.26 7.35 5.66;10.68 4.94 12.90 4.83;4.43 5.27 8.46 5.16;4.23 5.37 8.46 4.90;9.57 5.92 8.46 5.18;" +
        "click 3.12 5.37;4.63 5.17 6.24 5.38;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;" +
        "click 3.12 5.37;click 3.12 5.37;4.63 5.17 11.79 4.57;click 3.12 5.37;4.43 5.27 12.90 4.57;" +
        "4.23 5.37 9.57 5.38;click 3.12 5.37;4.63 5.17 8.46 4.12;4.43 5.27 9.57 5.38;click 3.12 5.37;" +
        "click 3.12 5.37;4.63 5.17 4.23 3.15;4.43 5.27 8.46 3.86;10.68 5.05 8.46 3.60;10.68 5.16 7.35 4.60;" +
        "12.90 5.37 10.68 5.81;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;" +
        "click 3.12 5.37;4.63 5.17 3.12 3.15;click 3.12 5.37;4.63 5.17 9.57 5.12;click 3.12 5.37;" +
        "click 3.12 5.37;4.63 5.17 9.57 4.86;4.43 5.27 4.23 3.15;12.90 4.94 4.23 3.15;12.90 5.05 3.12 1.58;" +
        "12.90 5.16 6.24 5.38;4.23 5.37 9.57 4.60;click 3.12 5.37;4.63 5.17 9.57 4.34;7.35 5.92 9.57 4.62;" +
        "4.43 5.27 7.35 5.38;4.23 5.37 6.24 5.12;10.68 5.81 6.24 5.40;click 3.12 5.37;4.63 5.17 10.68 5.38;" +
        "4.43 5.27 6.24 3.82;click 3.12 5.37";

    [Fact]
    public void easyGame_dealsTurnsMovesAndScores()
    {
        CScene oScene = CScene.play(1, "klondike easy");
        Assert.Equal(52, oScene.cards().Count);
        Assert.Equal(24, oScene.at(STOCK_X, STOCK_Y).Count);
        Assert.Equal(8, oScene.faceUp().Count);
        Assert.True(CScene.near(3.12f, oScene.get("card_0").fX) && CScene.near(3.15f, oScene.get("card_0").fY));
        Assert.Equal("3", oScene.get("card_3").szWhat);
        Assert.Equal("SCORE 15", oScene.text("score"));

        oScene = CScene.run("drag 6.24 5.38 11.79 4.57", "click 3.12 5.37");
        Assert.True(CScene.near(11.79f, oScene.get("card_2").fX) && CScene.near(4.57f, oScene.get("card_2").fY));
        Assert.Equal("21", oScene.at(4.23f, 5.37f)[0].szWhat);
        Assert.Equal("SCORE 20", oScene.text("score"));
        Assert.StartsWith("TIME 00:0", oScene.text("time"));
    }

    [Fact]
    public void aWrongDropGoesBack()
    {
        CScene.play(1, "klondike easy");
        CScene oScene = CScene.run("drag 7.35 5.27 9.57 4.9");
        Assert.True(CScene.near(7.35f, oScene.get("card_19").fX) && CScene.near(5.27f, oScene.get("card_19").fY));
        Assert.Equal("SCORE 15", oScene.text("score"));
    }

    [Fact]
    public void aKingGoesToAnEmptyColumn_aQueenOfItsColourDoesNot()
    {
        CScene.play(1, "klondike easy", "drag 6.24 5.38 11.79 4.57");
        for (int i = 0; i < 6; i++) CHost.command("click 3.12 5.37");
        CScene oScene = CScene.run("drag 4.23 5.37 6.24 5.38");
        Assert.True(CScene.near(6.24f, oScene.get("card_38").fX) && CScene.near(5.38f, oScene.get("card_38").fY));
        oScene = CScene.run("drag 4.23 5.37 6.24 5.12");
        Assert.Equal("card_37", oScene.at(4.23f, 5.37f)[0].szName);
        Assert.Equal("SCORE 25", oScene.text("score"));
    }

    [Fact]
    public void normalGame_turnsThreeAndRecyclesTheStock()
    {
        CScene oScene = CScene.play(1, "klondike normal", "click 3.12 5.37");
        Assert.Equal("card_21", oScene.at(4.23f, 5.37f)[0].szName);
        Assert.Equal("card_9", oScene.at(4.43f, 5.27f)[0].szName);
        Assert.Equal("card_5", oScene.at(4.63f, 5.17f)[0].szName);
        for (int i = 0; i < 7; i++) CHost.command("click 3.12 5.37");
        Assert.Empty(CScene.run().at(STOCK_X, STOCK_Y));
        oScene = CScene.run("click 3.12 5.37");
        Assert.Equal("21", oScene.at(4.23f, 5.37f)[0].szWhat);
        Assert.Equal(20, oScene.at(STOCK_X, STOCK_Y).Count);
    }

    [Fact]
    public void thirtySecondsCostEightPoints()
    {
        CScene oScene = CScene.play(1, "klondike easy", "wait 29");
        Assert.Equal("SCORE 15", oScene.text("score"));
        oScene = CScene.run("wait 2");
        Assert.Equal("SCORE 7", oScene.text("score"));
    }

    [Fact]
    public void normalGame_theLastTwoStockCardsTurnAgainAndBothPlay()
    {
        CScene.play(1, new[] { "klondike normal" }.Concat(CScene.moves(NORMAL_SEED_1_TWO_LEFT)).ToArray());
        CScene oScene = CScene.run("click 3.12 5.37");
        Assert.Equal("34", oScene.get("card_34").szWhat);
        Assert.Equal("4", oScene.get("card_4").szWhat);

        // the last turned (card_34) plays first, then the other
        oScene = CScene.run("drag 4.43 5.27 10.68 5.12", "drag 4.23 5.37 6.24 3.56");
        Assert.True(CScene.near(10.68f, oScene.get("card_34").fX) && CScene.near(4.86f, oScene.get("card_34").fY));
        Assert.True(CScene.near(6.24f, oScene.get("card_4").fX) && CScene.near(3.30f, oScene.get("card_4").fY));
    }

    [Fact]
    public void aCardGivenAnotherIdentityShowsItsFaceAndColour()
    {
        CScene.play(1, "klondike easy");
        klondike.CCard oCard = klondike.CGame.s_oGame.transform.Find("Board").Find("CardContainer").Find("card_2").GetComponent<klondike.CCard>();
        oCard.changeInfo("13", 1, 1);
        oCard.instantShow();
        Assert.Equal("13", oCard.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("black", oCard.getColor());
    }
}
