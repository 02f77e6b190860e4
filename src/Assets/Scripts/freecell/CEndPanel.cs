/*
 * Shows the end-of-game panel with the final score, and reports that score to the leaderboard and
 * achievement managers. Awake finds the child objects, sets up the text and records the off-screen
 * panel position. startScene fades a black overlay to 0.7 alpha while the panel slides up, and
 * exitScene reverses both and then destroys the object. Releasing the mouse over the panel shows
 * an interstitial ad and returns to the mode menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace freecell {
    public class CEndPanel : MonoBehaviour
    {
        public delegate void ActionWithParam(params object[] aParam); 

        private ActionWithParam _oCbCompleted;

        Transform _oGeneralPanel;
        GameObject _oBlackScreen;

        GameObject _oBlockPanel;

        Text _oScore;

        Vector3 _pGeneralPanelPos;

        public CEndPanel()
        {

        }

        private void Awake()
        {
            _oGeneralPanel = transform.Find("general_panel");
            // Off-screen resting position: the panel's own x and z with y fixed at -2, used as
            // both the slide-in start and the slide-out end.
            _pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x, -2.0f, _oGeneralPanel.localPosition.z);
            _oBlackScreen = transform.Find("blackscreen").gameObject;
            _oBlockPanel = transform.Find("blockpanel").gameObject;

            Text oText = _oGeneralPanel.Find("title").Find("Text").GetComponent<Text>();
            oText.text = CLang.TEXT_HELP1_PAGE2;

            ctl_utils.setTextProps(oText, "fonts/arialbd", "FFFFFFFF", "000000FF");

            _oScore = _oGeneralPanel.Find("Score").Find("text").Find("Text").GetComponent<Text>();
            _oScore.text = "0";
            ctl_utils.setTextProps(_oScore, "fonts/arialbd", "FFFFFFFF", "000000FF");
        }

        public void unload()
        {
            Destroy(gameObject);
        }

        public void startScene()
        {
            _oBlockPanel.SetActive(false);

            // The overlay starts fully transparent so the 0.5 s fade to 0.7 alpha, driven through
            // _fadeUpdate, begins from nothing.
            _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

            iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate"));

            _oGeneralPanel.localPosition = _pGeneralPanelPos;
            // The panel is reset to y -2 first, so the slide always starts from the same place
            // even if the panel was moved before.
            iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", 3.84f, "time", 0.5f, "islocal", true, "easetype", "easeInQuart"));
        }

        public void exitScene()
        {

            // The block panel is switched back on during the exit, as the slide-out begins.
            _oBlockPanel.SetActive(true);

            iTween.ValueTo(gameObject, iTween.Hash("from", 0.7f, "to", 0.0f, "time", 0.5f, "onupdate", "_fadeUpdate"));

            // unload runs only when the slide-out completes, so the object stays alive for the
            // whole animation.
            iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true,
                                                                 "easetype", "easeInBack",
                                                                 "oncomplete", "unload",
                                                                 "oncompletetarget", gameObject));
        }

        private void _fadeUpdate(float iValue)
        {
            _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, iValue);
        }

        private void _fadeUpdate2(float iValue)
        {
            // Changes the alpha of this object's renderer material, not of the black overlay.
            gameObject.GetComponent<Renderer>().material.color = new Color(1, 1, 1, iValue);
        }

        private void _onExit(object[] aParam)
        {
            _oBlockPanel.SetActive(true);

            iTween.ValueTo(gameObject, iTween.Hash("from", 0.7f, "to", 0.0f, "time", 0.5f, "onupdate", "_fadeUpdate"));

            iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true,
                                                                 "easetype", "easeInBack",
                                                                 "oncomplete", "unload",
                                                                 "oncompletetarget", gameObject));
        }

        public void show(int iScore)
        {
            // The score is displayed, sent to the high-score leaderboard, and the win achievements
            // are checked, the fast-win one using the game's elapsed time.
            _oScore.text = iScore.ToString();
            CLeaderboardManager.s_oLeaderboardManager.sendScore(iScore, "LEADERBOARD_ID_HIGH_SCORE");
            CAchievementsManager.s_oAchievementsManager.checkAchievements("ACHIEVEMENT_ID_WIN_1_GAME");
            CAchievementsManager.s_oAchievementsManager.checkAchievements("ACHIEVEMENT_ID_WIN_FAST_GAME", CGame.s_oGame.getTimeElaps());
        }

        private void OnMouseOver()
        {
            // Reacts on button release, not press, over this panel's collider.
            if (Input.GetMouseButtonUp(0))
            {
                // The ad is requested before the scene changes; the panel is then destroyed at
                // once, without the exit animation.
                CAdsManager.s_oAdsManager.showInterstitial(null);

                CMain.s_oMain.gotoModeMenu();
                unload();
            }
        }

    }
}
