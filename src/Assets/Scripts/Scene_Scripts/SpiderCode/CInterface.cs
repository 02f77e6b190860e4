/*
 * Spider's interface stores itself in a static for the game and joins the shared init with a
 * restart that calls the game's restartGame. It starts at 500 points and 0 moves. fadeScore and
 * fadeMove set the text at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace spider
{
    // The spider game's interface: score, moves, messages, restart and exit.
    public class CInterface : CGameInterface
    {
        public static CInterface s_oInterface;

        private Text _oMoves;

        private void Awake()
        {
            s_oInterface = this;
            init(_onRestart);
            _oMoves = _getText("moves");
            refreshScore(500);
            fadeMove(0);
        }

        public void fadeScore(int iScore)
        {
            refreshScore(iScore);
        }

        public void fadeMove(int iMoves)
        {
            _oMoves.text = iMoves.ToString();
        }

        private void _onRestart(params object[] aParam)
        {
            CGame.s_oGame.restartGame();
        }
    }
}
