/*
 * Shows a modal confirm dialog. It fades a black overlay to 0.7 alpha while sliding its panel up,
 * and it reverses both before destroying itself. Awake wires the two buttons and sets the default
 * exit-game texts. Callers then set callbacks and, optionally, the message text before calling
 * startScene. Either button starts the exit animation and then runs its callback right away,
 * without waiting for the tweens to finish.
 */
using UnityEngine;
using UnityEngine.UI;

public class CConfirmPanel : MonoBehaviour {
	public delegate void ActionWithParam(params object[] aParam);
	
	private ActionWithParam _oCbConfirm;				
	private ActionWithParam _oCbNegate;				

	private Transform _oNegateBut;
	private Transform _oConfirmBut;
	private Transform _oGeneralPanel;
	private GameObject _oBlackScreen;
	private GameObject _oBlockPanel;
	private Text _oTitle;
	private Text _oExpl;

	/// <summary>
	/// Start and end point of the slide: the panel's editor x and z, with y forced to -2.0.
	/// startScene moves the panel from here up to local y 3.84.
	/// </summary>
	private Vector3 _pGeneralPanelPos;

	void Awake() {
		_oGeneralPanel = transform.Find("general_panel");
        _pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x, -2.0f, _oGeneralPanel.localPosition.z);
        _oBlackScreen = transform.Find("blackscreen").gameObject;
        _oBlockPanel = transform.Find("blockpanel").gameObject;
		
		_oTitle = _oGeneralPanel.Find("text_title").Find("Text").GetComponent<Text>();
		_oTitle.text = CLang.TEXT_TITLE_EXIT_FROM_GAME;
		ctl_utils.setTextProps(_oTitle, "fonts/arialbd", "FFFFFFFF", "000000FF");
		_oExpl = _oGeneralPanel.Find("text_expl").Find("Text").GetComponent<Text>();
		_oExpl.text = CLang.TEXT_MSG_EXIT_FROM_GAME;
		ctl_utils.setTextProps(_oExpl, "fonts/arialbd", "FFFFFFFF", "000000FF");
		
        _oNegateBut = _oGeneralPanel.Find("but_negate");
        _oNegateBut.GetComponent<CGfxButton>().addEventListener(ctl_EventType.EVENT_RELEASE, _onNegate);
        _oConfirmBut = _oGeneralPanel.Find("but_confirm");
        _oConfirmBut.GetComponent<CGfxButton>().addEventListener(ctl_EventType.EVENT_RELEASE, _onConfirm);

		// Both callbacks start empty; setConfirmBut and setNegateBut fill them after the object
		// has woken.
		_oCbConfirm = null;
		_oCbNegate = null;
    }
    
    public void unload() {      
        Destroy(gameObject);
    }
		
	public void startScene() {
		_oBlockPanel.SetActive(false);
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        // iTween calls _fadeUpdate by name every frame, passing a value that goes from 0 to 0.7
        // over 0.5 s. Renaming that method stops the fade without any error.
        iTween.ValueTo(gameObject, iTween.Hash( "from", 0.0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate" ));	
				
		// The panel is reset to the low point before each slide, so a repeated startScene always
		// animates from the same place.
		_oGeneralPanel.localPosition = _pGeneralPanelPos;
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash( "y", 3.84f, "time", 0.5f, "islocal", true, "easetype", "easeInQuart"));
	}
	
	public void exitScene() {
		// Turns the block panel on for the exit. Nothing here turns it off again, because unload
		// destroys the whole object.
		_oBlockPanel.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash( "from", 0.7f, "to", 0.0f, "time", 0.5f, "onupdate", "_fadeUpdate" ));						
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash( "y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true, "easetype", "easeInBack",
			"oncomplete", "unload", "oncompletetarget", gameObject));
	}
		
	/// <summary>
	/// Keeps the colour white so that only the alpha changes how the sprite looks.
	/// </summary>
	private void _fadeUpdate(float iValue) {
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, iValue);
	}
	
	private void _onNegate(params object[] aParam) {
		_oBlockPanel.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash( "from", 0.7f, "to", 0.0f, "time", 0.5f, "onupdate", "_fadeUpdate" ));						
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash( "y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true, "easetype", "easeInBack",
			"oncomplete", "unload", "oncompletetarget", gameObject));
			
		// The negate callback is optional and receives an empty parameter array.
		if(_oCbNegate != null) {
			_oCbNegate();
		}
	}

	private void _onConfirm(params object[] aParam) {
        exitScene();
		// setConfirmBut must be called before this button can be pressed, since the callback is
		// invoked directly.
		_oCbConfirm();
	}
	
	public void setExplText(string szText) {
		_oExpl.text = szText;
	}

	public void setConfirmBut(ActionWithParam cbCompleted) {
		_oCbConfirm = cbCompleted;
	}
	
	public void setNegateBut(ActionWithParam cbCompleted) {
		_oCbNegate = cbCompleted;
	}
}
