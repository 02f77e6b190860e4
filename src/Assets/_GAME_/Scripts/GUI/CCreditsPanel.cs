/*
 * Shows a credits panel with the same fade-in and slide-up entry, and the reverse on exit. Here,
 * unload only deactivates the object, so it stays in the scene and keeps its Awake wiring. The
 * exit button plays the exit animation and calls nothing else. Releasing the left mouse button
 * over this object's collider opens a fixed web page.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCreditsPanel : MonoBehaviour {
	public delegate void ActionWithParam(params object[] aParam);
	
	private ActionWithParam _oCbCompleted;				

	private CGfxButton _oButExit;
	private Transform _oGeneralPanel;
	private GameObject _oBlackScreen;
	private GameObject _oBlockPanel;
	private Text _oTitle;
	private Text _oExpl;

	private Vector3 _pGeneralPanelPos;

	void Awake() {
		_oGeneralPanel = transform.Find("general_panel");
        // Slide start and end point: the editor x and z, with y fixed at -2.0. The opening slide
        // goes to local y 3.84.
        _pGeneralPanelPos = new Vector3(_oGeneralPanel.localPosition.x, -2.0f, _oGeneralPanel.localPosition.z);
        _oBlackScreen = transform.Find("blackscreen").gameObject;
        _oBlockPanel = transform.Find("blockpanel").gameObject;
		
		_oTitle = _oGeneralPanel.Find("text_title").Find("Text").GetComponent<Text>();
		ctl_utils.setTextProps(_oTitle, "fonts/arialbd", "FFFFFFFF", "000000FF");
		_oExpl = _oGeneralPanel.Find("text_expl").Find("Text").GetComponent<Text>();
		ctl_utils.setTextProps(_oExpl, "fonts/arialbd", "FFFFFFFF", "000000FF");
		
        _oButExit = _oGeneralPanel.Find("but_exit").GetComponent<CGfxButton>();
		_oButExit.addEventListener(ctl_EventType.EVENT_RELEASE, _onExit);
    }
    
    public void unload() {
		// Deactivates rather than destroys, so the panel and its button listener survive for a
		// later startScene.
		gameObject.SetActive(false);
    }
		
	public void startScene() {
		_oBlockPanel.SetActive(false);
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        // iTween finds _fadeUpdate on this object by name. Both the fade and the slide last 0.5 s.
        iTween.ValueTo(gameObject, iTween.Hash( "from", 0.0f, "to", 0.7f, "time", 0.5f, "onupdate", "_fadeUpdate" ));	
				
		_oGeneralPanel.localPosition = _pGeneralPanelPos;
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash( "y", 3.84f, "time", 0.5f, "islocal", true, "easetype", "easeInQuart"));
	}
	
	public void exitScene() {
		_oBlockPanel.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash( "from", 0.7f, "to", 0.0f, "time", 0.5f, "onupdate", "_fadeUpdate" ));						
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash( "y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true, "easetype", "easeInBack",
			"oncomplete", "unload", "oncompletetarget", gameObject));
	}
		
	private void _fadeUpdate(float iValue) {
		_oBlackScreen.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, iValue);
	}
	
	private void _onExit(params object[] aParam) {
		_oBlockPanel.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash( "from", 0.7f, "to", 0.0f, "time", 0.5f, "onupdate", "_fadeUpdate" ));						
		// When the slide-out ends, iTween calls unload by name on this object.
		iTween.MoveTo(_oGeneralPanel.gameObject, iTween.Hash( "y", _pGeneralPanelPos.y, "time", 0.5f, "islocal", true, "easetype", "easeInBack",
			"oncomplete", "unload", "oncompletetarget", gameObject));
	}
	
    void OnMouseOver() {
        // OnMouseOver runs every frame the pointer is over the collider, so this checks for the
        // one frame in which the left button is released.
        if(Input.GetMouseButtonUp(0)) {
            Application.OpenURL("http://www.gartazo.com/");
        }
    }
}
