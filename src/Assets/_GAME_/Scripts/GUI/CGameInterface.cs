/*
 * Base of the three games' interfaces. A subclass's Awake calls init first, which finds the score
 * and message texts and both buttons by child name. The subclass then fetches its own texts with
 * _getText. Exit opens a confirm panel from a prefab and goes to the menu only on confirm. Update
 * clears a message once its time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

// What the three games' interfaces share: score, message, restart and exit buttons.
public class CGameInterface : MonoBehaviour {
	private Text _oScore;
	private Text _oMessage;
	private float _iMessageTime;

	protected void init(CGfxButton.ActionWithParam cbRestart){
		_oScore = _getText("score");
		_oMessage = _getText("message");
		_oMessage.text = "";
		// Both buttons fire on release, through CGfxButton's params form.
		transform.Find("but_restart").GetComponent<CGfxButton>().addEventListener(ctl_EventType.EVENT_RELEASE, cbRestart);
		transform.Find("but_exit").GetComponent<CGfxButton>().addEventListener(ctl_EventType.EVENT_RELEASE, _onExit);
	}

	protected Text _getText(string szName){
		Text oText = transform.Find(szName).GetComponent<Text>();
		ctl_utils.setTextProps(oText, "fonts/arialbd", "FFFFFFFF", "000000FF");
		return oText;
	}

	public void refreshScore(int iScore){
		_oScore.text = CLang.TEXT_SCORE + " " + iScore;
	}

	public Vector3 getScorePos(){
		return _oScore.transform.position;
	}

	// shown for 3 seconds
	public void setMessage(string szMessage){
		_oMessage.text = szMessage;
		_iMessageTime = 3f;
	}

	private void _onExit(params object[] aParam){
		// A new confirm panel is built from the prefab on each exit click.
		GameObject oPanel = Instantiate(Resources.Load("prefab/ConfirmPanel", typeof(GameObject)) as GameObject);
		oPanel.GetComponent<CConfirmPanel>().setConfirmBut(_onConfirmExit);
		oPanel.GetComponent<CConfirmPanel>().startScene();
	}

	private void _onConfirmExit(params object[] aParam){
		CMain.s_oMain.gotoMenu();
	}

	void Update(){
		if (_iMessageTime > 0f){
			_iMessageTime -= Time.deltaTime;
			// Setting a new message before this point restarts the three seconds.
			if (_iMessageTime <= 0f){
				_oMessage.text = "";
			}
		}
	}
}
