/*
 * Fades a black sprite over a scene change. playAnimation stores a callback and its params, shows
 * the loading label, tweens the alpha from 0 to 1 in 0.3 seconds, and calls the callback once the
 * screen is opaque. completeAnimation tweens the alpha back to 0 and then deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

// The black screen that covers a scene change.
public class CLoadingScreen : MonoBehaviour {
	public delegate void ActionWithParam(params object[] aParam);

	private ActionWithParam _oCbCompleted;
	private object[] _aParams;

	// fades in, then calls cbCompleted(aParams)
	public void playAnimation(ActionWithParam cbCompleted, object[] aParams){
		_oCbCompleted = cbCompleted;
		_aParams = aParams;
		transform.Find("Text").GetComponent<Text>().text = CLang.TEXT_LOADING;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.3f, "onupdate", "_fadeUpdate", "oncomplete", "_onFadeIn"));
	}

	// fades out and hides
	public void completeAnimation(){
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.3f, "onupdate", "_fadeUpdate", "oncomplete", "_onFadeOut"));
	}

	private void _fadeUpdate(float iValue){
		GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, iValue);
	}

	private void _onFadeIn(){
		_oCbCompleted(_aParams);
	}

	private void _onFadeOut(){
		gameObject.SetActive(false);
	}
}
