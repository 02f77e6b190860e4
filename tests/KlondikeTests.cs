using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The easy game turns one stock card per click and the normal game three. Drops onto a pile with a
/// fixed slot are laid at that slot, not at the drop point.
/// </summary>
public class KlondikeTests
{
    // seed 1: card_0 (ace of hearts) lies on top of the fourth column with card_2 (3 of hearts) under it, card_42
    // (4 of clubs) on top of the sixth, card_43 (5 of clubs) of the seventh; the stock turns card_21 (9 of spades) first
    const float STOCK_X = 3.12f, STOCK_Y = 5.37f;

    // seed 1, normal: moves that play 22 of the 24 stock cards and turn the stock through, leaving card_22 (10 of
    // spades) and card_34 (9 of diamonds); "X1 Y1 X2 Y2" is a drag
    const string NORMAL_SEED_1_TWO_LEFT =
        "7.35 5.57 6.24 5.42;9.57 5.46 11.79 4.87;9.57 5.68 10.68 4.98;click 3.12 5.37;4.63 5.27 12.90 4.56;" +
        "click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;" +
        "4.63 5.27 10.68 4.52;click 3.12 5.37;4.63 5.27 11.79 4.41;click 3.12 5.37;4.63 5.27 9.57 5.48;" +
        "4.43 5.37 6.24 4.96;12.90 5.26 6.24 5.14;12.90 5.13 8.46 5.20;click 3.12 5.37;click 3.12 5.37;" +
        "click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;4.63 5.27 10.68 4.26;12.90 5.24 10.68 4.20;" +
        "12.90 5.35 3.12 1.88;12.90 5.46 9.57 5.42;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;" +
        "click 3.12 5.37;4.63 5.27 7.35 5.22;click 3.12 5.37;4.63 5.27 9.57 4.96;click 3.12 5.37;" +
        "click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;4.63 5.27 9.57 4.70;4.43 5.37 9.57 4.44;" +
        "10.68 5.48 9.57 4.62;4.23 5.47 8.46 4.74;6.24 5.92 8.46 4.92;click 3.12 5.37;4.63 5.27 8.46 3.18;" +
        "4.43 5.37 6.24 5.48;11.79 4.61 4.23 1.88;click 3.12 5.37;4.63 5.27 7.35 4.96;10.68 5.35 7.35 4.90;" +
        "10.68 5.46 4.23 1.88;11.79 4.87 9.57 3.08;11.79 5.13 4.23 1.88;click 3.12 5.37;4.63 5.27 10.68 5.11;" +
        "4.43 5.37 3.12 3.25;9.57 3.08 3.12 3.45;7.35 5.92 10.68 5.29;8.46 3.38 10.68 4.01;8.46 3.64 3.12 3.45;" +
        "8.46 3.90 4.23 1.88;11.79 5.24 4.23 1.88;11.79 5.35 12.90 5.31;8.46 5.70 11.79 5.44;4.23 5.47 4.23 3.25;" +
        "10.68 4.01 4.23 3.45;9.57 3.34 4.23 3.45;9.57 3.60 3.12 3.45;11.79 3.90 3.12 3.45;8.46 5.68 6.24 5.42;" +
        "9.57 3.86 12.90 5.05;9.57 4.12 3.12 3.45;10.68 5.03 11.79 4.14;10.68 5.05 4.23 1.88;9.57 4.38 4.23 1.88;" +
        "12.90 5.81 9.57 4.62;12.90 5.68 3.12 1.88;11.79 3.38 3.12 1.88;11.79 3.64 4.23 3.45;9.57 3.86 4.23 3.45;" +
        "11.79 4.40 10.68 5.29;11.79 4.42 3.12 3.45;10.68 5.55 11.79 4.66;10.68 5.57 4.23 1.88;10.68 5.68 6.24 5.16;" +
        "click 3.12 5.37;click 3.12 5.37;4.23 5.47 7.35 5.48;11.79 5.70 7.35 5.66;click 3.12 5.37;" +
        "4.63 5.27 11.79 5.11;4.43 5.37 8.46 5.48;11.79 5.81 8.46 5.66;11.79 5.68 3.12 1.88;7.35 3.86 3.12 1.88;" +
        "7.35 4.12 4.23 3.45;9.57 4.12 3.12 1.88;7.35 4.38 3.12 1.88;9.57 4.38 4.23 3.45;7.35 4.64 4.23 3.45;" +
        "9.57 4.64 3.12 3.45;7.35 4.90 3.12 3.45;6.24 5.16 3.12 3.45;9.57 4.90 4.23 1.88;8.46 5.16 4.23 1.88;" +
        "8.46 5.42 3.12 3.45;4.23 5.47 7.35 4.70;9.57 5.16 6.24 5.16;9.57 5.42 4.23 1.88;8.46 5.68 4.23 1.88;" +
        "9.57 5.68 3.12 3.45;click 3.12 5.37";

    // seed 1, easy: moves that bring card_51 (king of clubs) onto the waste with the first two columns empty
    const string EASY_SEED_1_KING_AND_TWO_EMPTY =
        "7.35 5.57 6.24 5.42;9.57 5.46 11.79 4.87;9.57 5.68 10.68 4.98;click 3.12 5.37;click 3.12 5.37;" +
        "click 3.12 5.37;4.23 5.92 12.90 5.01;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;" +
        "4.23 5.92 9.57 5.93;click 3.12 5.37;4.23 5.92 6.24 5.41;12.90 5.26 6.24 5.14;12.90 5.13 8.46 5.20;" +
        "click 3.12 5.37;4.23 5.92 6.24 4.63;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;" +
        "click 3.12 5.37;click 3.12 5.37;4.23 5.92 11.79 4.86;click 3.12 5.37;4.23 5.92 3.12 3.70;" +
        "click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;4.23 5.92 10.68 4.97;" +
        "click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;4.23 5.92 4.23 2.13;click 3.12 5.37;" +
        "click 3.12 5.37;4.23 5.92 7.35 5.67;click 3.12 5.37;click 3.12 5.37;4.23 5.92 8.46 5.19;" +
        "6.24 5.92 8.46 4.92;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;" +
        "click 3.12 5.37;click 3.12 5.37;4.23 5.92 7.35 5.41;click 3.12 5.37;click 3.12 5.37;" +
        "4.23 5.92 10.68 4.71;12.90 5.24 10.68 4.20;12.90 5.35 3.12 1.88;12.90 5.46 9.57 5.42;click 3.12 5.37;" +
        "click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;" +
        "click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;4.23 5.92 9.57 5.41;click 3.12 5.37;" +
        "click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;4.23 5.92 9.57 5.15;click 3.12 5.37;" +
        "4.23 5.92 9.57 4.89;10.68 5.48 9.57 4.62;10.68 5.35 7.35 4.90;10.68 5.46 4.23 1.88;11.79 5.11 9.57 3.32;" +
        "11.79 5.13 4.23 1.88;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;" +
        "click 3.12 5.37;click 3.12 5.37;click 3.12 5.37;4.23 5.92 10.68 5.56;7.35 5.92 10.68 5.29";

    [Fact]
    public void easyGame_dealsTurnsMovesAndScores()
    {
        CScene oScene = CScene.play(1, "klondike easy");
        Assert.Equal(52, oScene.cards().Count);
        // The seven columns take 1 + 2 + … + 7 = 28 cards, leaving 52 − 28 = 24 in the stock.
        Assert.Equal(24, oScene.at(STOCK_X, STOCK_Y).Count);
        Assert.Equal(8, oScene.faceUp().Count);
        // The ace is already on its foundation at 3.12 3.15. With the seven column tops it makes
        // the 8 face-up cards.
        Assert.True(CScene.near(3.12f, oScene.get("card_0").fX) && CScene.near(3.15f, oScene.get("card_0").fY));
        Assert.Equal("2", oScene.get("card_2").szWhat);
        Assert.Equal("SCORE 15", oScene.text("score"));

        // the 3 of hearts onto the 4 of clubs: the ace of diamonds under it goes up by itself
        oScene = CScene.run("drag 9.57 5.16 11.79 4.57", "click 3.12 5.37");
        Assert.True(CScene.near(11.79f, oScene.get("card_2").fX) && CScene.near(4.57f, oScene.get("card_2").fY));
        // The ace freed by the drag is on the foundation at 3.12 1.58 without a drag of its own.
        Assert.Equal("26", oScene.at(3.12f, 1.58f)[0].szWhat);
        Assert.Equal("21", oScene.at(4.23f, 5.37f)[0].szWhat);
        Assert.Equal("SCORE 35", oScene.text("score"));
        // Only the minutes and the tens of seconds are pinned, so any time under ten seconds
        // passes.
        Assert.StartsWith("TIME 00:0", oScene.text("time"));
    }

    [Fact]
    public void aWrongDropGoesBack()
    {
        CScene.play(1, "klondike easy");
        CScene oScene = CScene.run("drag 7.35 5.27 9.57 4.9");
        // The refused drop leaves card_19 exactly where it was dealt.
        Assert.True(CScene.near(7.35f, oScene.get("card_19").fX) && CScene.near(5.27f, oScene.get("card_19").fY));
        // a 4 onto a 5 of its colour
        oScene = CScene.run("drag 11.79 4.83 12.90 4.46");
        Assert.True(CScene.near(11.79f, oScene.get("card_42").fX) && CScene.near(4.83f, oScene.get("card_42").fY));
        // Refused drops cost nothing: the score is still the 15 of the deal.
        Assert.Equal("SCORE 15", oScene.text("score"));
    }

    [Fact]
    public void aKingGoesToAnEmptyColumn_andScoresOnceWhenMovedOnToAnother()
    {
        CScene oScene = CScene.play(1, new[] { "klondike easy" }.Concat(CScene.moves(EASY_SEED_1_KING_AND_TWO_EMPTY)).ToArray());
        Assert.Equal("SCORE 237", oScene.text("score"));
        oScene = CScene.run("drag 4.23 5.67 6.24 5.68");
        // Dropped at 5.68, the king is laid at 5.38, the top slot of the empty column.
        Assert.True(CScene.near(6.24f, oScene.get("card_51").fX) && CScene.near(5.38f, oScene.get("card_51").fY));
        // The king into an empty column is worth 5 points, from 237 to 242.
        Assert.Equal("SCORE 242", oScene.text("score"));
        oScene = CScene.run("drag 6.24 5.68 7.35 5.68");
        Assert.True(CScene.near(7.35f, oScene.get("card_51").fX));
        // Moving it on to another empty column adds nothing, so those 5 points are gained only
        // once.
        Assert.Equal("SCORE 242", oScene.text("score"));
    }

    [Fact]
    public void normalGame_turnsThreeAndRecyclesTheStock()
    {
        CScene oScene = CScene.play(1, "klondike normal", "click 3.12 5.37");
        // The normal game fans the three turned cards along the waste, 0.2 right and 0.1 lower
        // each: 4.23 5.37, 4.43 5.27, 4.63 5.17.
        Assert.Equal("card_21", oScene.at(4.23f, 5.37f)[0].szName);
        Assert.Equal("card_8", oScene.at(4.43f, 5.27f)[0].szName);
        Assert.Equal("card_3", oScene.at(4.63f, 5.17f)[0].szName);
        // Eight clicks of three turn all 24 stock cards, leaving the stock empty.
        for (int i = 0; i < 7; i++) CHost.command("click 3.12 5.37");
        Assert.Empty(CScene.run().at(STOCK_X, STOCK_Y));
        // One click on the empty stock both recycles the waste and turns three. So 24 − 3 = 21
        // stay in the stock, and card_21 comes first again.
        oScene = CScene.run("click 3.12 5.37");
        Assert.Equal("21", oScene.at(4.23f, 5.37f)[0].szWhat);
        Assert.Equal(21, oScene.at(STOCK_X, STOCK_Y).Count);
    }

    [Fact]
    public void thirtySecondsCostEightPoints()
    {
        // At 29 seconds the score is still 15; by 31 it has dropped by 8, so 15 − 8 = 7.
        CScene oScene = CScene.play(1, "klondike easy", "wait 29");
        Assert.Equal("SCORE 15", oScene.text("score"));
        oScene = CScene.run("wait 2");
        Assert.Equal("SCORE 7", oScene.text("score"));
    }

    [Fact]
    public void normalGame_theLastTwoStockCardsTurnAgainAndBothPlay()
    {
        CScene.play(1, new[] { "klondike normal" }.Concat(CScene.moves(NORMAL_SEED_1_TWO_LEFT)).ToArray());
        // This click turns only the two cards left, with card_34 on top of card_22.
        CScene oScene = CScene.run("click 3.12 5.37");
        Assert.Equal("34", oScene.get("card_34").szWhat);
        Assert.Equal("22", oScene.get("card_22").szWhat);

        // the last turned (card_34) plays first, then the other: both onto their foundations
        oScene = CScene.run("drag 4.43 5.37 3.12 1.68", "drag 4.23 5.47 4.23 3.25");
        // Dropped at 1.68, card_34 is laid at the foundation's own 1.58.
        Assert.True(CScene.near(3.12f, oScene.get("card_34").fX) && CScene.near(1.58f, oScene.get("card_34").fY));
        Assert.True(CScene.near(4.23f, oScene.get("card_22").fX) && CScene.near(3.15f, oScene.get("card_22").fY));
    }

    [Fact]
    public void aCardGivenAnotherIdentityShowsItsFaceAndColour()
    {
        CScene.play(1, "klondike easy");
        klondike.CCard oCard = klondike.CGame.s_oGame.transform.Find("Board").Find("CardContainer").Find("card_2").GetComponent<klondike.CCard>();
        // The colour is expected to follow the new identity, not the dealt card.
        oCard.changeInfo("13", 1, 1);
        oCard.instantShow();
        Assert.Equal("13", oCard.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("black", oCard.getColor());
    }
}
