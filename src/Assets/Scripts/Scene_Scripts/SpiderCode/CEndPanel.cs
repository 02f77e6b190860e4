using UnityEngine;
using UnityEngine.UI;

namespace spider 
{
    /// <summary>
    /// Shows the end-of-game panel. Awake finds the child objects, stores an off-screen y of -2 for
    /// the panel and sets the title and score texts. startScene fades the black screen in to alpha
    /// 0.7 while the panel slides up to y 3.84; exitScene reverses both and then destroys the
    /// panel. show writes the score and reports it to the leaderboard and achievement managers.
    /// Releasing the left mouse button over the panel shows an interstitial, goes to spider mode
    /// and unloads the panel.
    /// </summary>
    public class CEndPanel : MonoBehaviour
    {
        public delegate void ActionWithParam(params object[] aParam);
        private ActionWithParam _oCbCompleted;
        private Transform _oGeneralPanel;
        private GameObject _oBlackScreen;
        private GameObject _oBlockPanel;
        private Text _oScore;
        private Vector3 _pGeneralPanelPos;

        public CEndPanel()
        {

        }

        private void Awake()
        {
            _oGeneralPanel = this.transform.Find("general_panel");
            // Only y is replaced; x and z stay as placed, so the panel enters and leaves
            // vertically.
            _pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x, -2.0f, _oGeneralPanel.localPosition.z);
            _oBlackScreen = this.transform.Find("blackscreen").gameObject;
            _oBlockPanel = this.transform.Find("blockpanel").gameObject;


            Text oText = _oGeneralPanel.Find("title").Find("Text").GetComponent<Text>();
            oText.text = CLang.TEXT_HELP1_PAGE2;
            ctl_utils.setTextProps(oText, "fonts/arialbd", "FFFFFFFF", "000000FF");

            _oScore = _oGeneralPanel.Find("Score").Find("text").Find("Text").GetComponent<Text>();
            _oScore.text = "0";
            ctl_utils.setTextProps(_oScore, "fonts/arialbd", "FFFFFFFF", "000000FF");

        }

        public void unload()
        {
            Destroy(this.gameObject);
        }

        public void startScene()
        {
            // The block panel is off while the panel is shown and switched on for the exit
            // animation.
            _oBlockPanel.SetActive(false);
            _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            // iTween feeds each step from 0 to 0.7 to _fadeUpdate, which sets it as the black
            // screen's alpha.
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate"));
            _oGeneralPanel.localPosition = _pGeneralPanelPos;
            iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", 3.84f, "time", 0.5f, "islocal", true, "easetype", "easeInQuart"));
        }

        public void exitScene()
        {
            _oBlockPanel.SetActive(true);
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.7f, "to", 0f, "time", 0.5f, "onupdate", "_fadeUpdate"));
            // unload runs on this object only after the slide-down ends, so the exit animation
            // plays before the panel is destroyed.
            iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "unload", "oncompletetarget", this.gameObject));
        }

        private void _fadeUpdate(float iValue)
        {
            _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, iValue);
        }

        private void _fadeUpdate2(float iValue)
        {
            this.gameObject.GetComponent<Renderer>().material.color = new Color(1, 1, 1, iValue);
        }

        private void _onExit(params object[] aParam)
        {
            _oBlockPanel.SetActive(true);
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.7f, "to", 0f, "time", 0.5f, "onupdate", "_fadeUpdate"));
            iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash("y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "unload", "oncompletetarget", this.gameObject));
        }

        public void show(int iScore)
        {
            _oScore.text = iScore.ToString();

            CLeaderboardManager.s_oLeaderboardManager.sendScore( iScore, "LEADERBOARD_ID_PLACEHOLDER" );
            CAchievementsManager.s_oAchievementsManager.checkAchievements("ACHIEVEMENT_ID_PLACEHOLDER_1");
            // The second check also gets the elapsed game time from CGame.s_oGame.
            CAchievementsManager.s_oAchievementsManager.checkAchievements("ACHIEVEMENT_ID_PLACEHOLDER_2", CGame.s_oGame.getTimeElaps());
        }

        private void OnMouseOver()
        {
            // This fires on release, not on press, and only while the pointer is over this
            // object's collider.
            if(Input.GetMouseButtonUp(0))
            {
                CAdsManager.s_oAdsManager.showInterstitial(null);
                CMain.s_oMain.gotoSpiderMode();
                unload();
            }
        }

    }
}
