/*
 * Shows the end-of-game panel. Awake finds the child objects by name and caches the panel's start
 * position. startScene fades a black screen in and slides the panel up. show writes the score and
 * reports it to the leaderboard and achievement managers. A left-button release on the panel
 * leaves the game, and exitScene reverses the entrance animation before destroying the object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace klondike
{
    public class CEndPanel : MonoBehaviour
    {
        //Struttura dati
        public delegate void ActionWithParam(params object[] aParam);
        //CbCompleted
        private ActionWithParam _oCbCompleted;

        private Transform _oGeneralPanel;

        private GameObject _oBlackScreen;
        private GameObject _oBlockPanel;

        private Text _oScore;

        private Vector3 _pGeneralPanelPos;

        private void Awake()
        {
            // Children are looked up by name, so renaming "general_panel", "blackscreen",
            // "blockpanel", "title" or "Score" in the scene makes the lookups return null and the
            // following accesses throw.
            _oGeneralPanel = transform.Find("general_panel");
            // Keeps the panel's x and z but fixes y at -2.0; startScene resets the panel to this
            // point and exitScene slides it back here.
            _pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x, -2.0f, _oGeneralPanel.localPosition.z);
            _oBlackScreen = transform.Find("blackscreen").gameObject;
            _oBlockPanel = transform.Find("blockpanel").gameObject;

            Text oText;

            oText = _oGeneralPanel.Find("title").Find("Text").GetComponent<Text>();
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
            _oBlockPanel.SetActive(false);
            // Alpha is set to 0 before the tween starts, so the fade always begins from
            // transparent, even if the panel was shown before.
            _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            // iTween calls _fadeUpdate on every step with a value rising from 0 to 0.7 over 0.5
            // seconds, which becomes the black screen's alpha.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate"));

            //Resetto la posizione della classifica
            _oGeneralPanel.localPosition = _pGeneralPanelPos;

            // Only y is animated, in local space, e.g. from -2.0 up to 3.84 in 0.5 seconds.
            iTween.MoveTo(
                _oGeneralPanel.gameObject,
                iTween.Hash("y", 3.84f,
                "time", 0.5f,
                "islocal", true,
                "easetype", "easeInQuart")
                );
        }

        public void exitScene()
        {
            // The block panel stays on after the exit animation; only startScene turns it off
            // again.
            _oBlockPanel.SetActive(true);
            iTween.ValueTo(gameObject, iTween.Hash("from", 0.7f, "to", 0f, "time", 0.5f, "onupdate", "_fadeUpdate"));

            // When the slide ends, iTween calls unload on this object, so the panel is destroyed.
            iTween.MoveTo(
                _oGeneralPanel.gameObject,
                iTween.Hash("y", _pGeneralPanelPos.y,
                "time", 0.5f,
                "islocal", true,
                "easetype", "easeInBack",
                "oncomplete", "unload",
                "oncompletetarget", gameObject)
                );
        }

        //chiamato dall'iTWEEN
        private void _fadeUpdate(float iValue)
        {
            // RGB stays white and only alpha changes, so the sprite's own colours are kept while
            // it fades.
            _oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, iValue);
        }

        private void _fadeUpdate2(float iValue)
        {
            gameObject.GetComponent<Renderer>().material.color = new Color(1, 1, 1, iValue);
        }


        //funzione di supporto che chiude il pannello di fine partita
        private void _onExit(params object[] aParam)
        {
            _oBlockPanel.SetActive(true); //Attivo panel senza poter toccare
            iTween.ValueTo(gameObject, iTween.Hash("from", 0.7f, "to", 0f, "time", 0.5f, "onupdate", "_fadeUpdate"));

            iTween.MoveTo(_oGeneralPanel.gameObject,
                iTween.Hash("y", _pGeneralPanelPos.y,
                "time", 0.5f,
                "islocal", true,
                "easetype", "easeInBack",
                "oncomplete", "unload",
                "oncompletetarget", gameObject)
                );
        }

        public void show(int iScore)//richiamato nel CGAME.cs
        {
            // _oScore is assigned in Awake, so show must not be called before Awake has run.
            _oScore.text = iScore.ToString();//setto il testo dello score come il valore
                                             //Invio il mio score alla classifica
            CLeaderboardManager.s_oLeaderboardManager.sendScore(iScore, "LEADERBOARD_ID_PLACEHOLDER");

            //Verifico se ho completato dei trofei
            CAchievementsManager.s_oAchievementsManager.checkAchievements("ACHIEVEMENT_ID_PLACEHOLDER_1"); //chiamata senza parametri
            // This check also receives the elapsed game time read from the game object.
            CAchievementsManager.s_oAchievementsManager.checkAchievements("ACHIEVEMENT_ID_PLACEHOLDER_2", CGame.s_oGame.getTimeElaps()); //chiamata con i parametri (time)
        }

        //input:
        private void OnMouseOver()
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Runs when the left button is released over this object's collider. The panel is
                // destroyed at once, without the exitScene animation.
                CAdsManager.s_oAdsManager.showInterstitial(null);
                CMain.s_oMain.gotoKlondikeMode();
                unload();
            }
        }
    }
}
