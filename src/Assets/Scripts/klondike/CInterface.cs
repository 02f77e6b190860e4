/*
 * Klondike's interface stores itself in a static and sets restart to the game's restartGame. It
 * starts at score 0 and time 00:00, and shows only time, not moves.
 */
using UnityEngine;
using UnityEngine.UI;

namespace klondike
{
    // The klondike game's interface: score, time, restart and exit.
    public class CInterface : CGameInterface
    {
        public static CInterface s_oInterface;

        private Text _oTime;

        private void Awake()
        {
            s_oInterface = this;
            init(_onRestart);
            _oTime = _getText("time");
            refreshScore(0);
            refreshTime(ctl_utils.formatTime3(0));
        }

        public void refreshTime(string szTime)
        {
            // The time text has the shared TEXT_TIME in front, for example TEXT_TIME + " 02:05"
            // for 125 seconds.
            _oTime.text = global::CLang.TEXT_TIME + " " + szTime;
        }

        private void _onRestart(params object[] aParam)
        {
            CGame.s_oGame.restartGame();
        }
    }
}
