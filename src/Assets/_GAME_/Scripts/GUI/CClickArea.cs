using System;
using UnityEngine;

// An area that calls its listener when the mouse is released over its collider.
public class CClickArea : MonoBehaviour {
	private Action<object> _oCbRelease;
	private object _oParams;

	public void addEventListener(int iEvent, Action<object> cbEvent, object oParams = null){
		_oCbRelease = cbEvent;
		_oParams = oParams;
	}

	void OnMouseOver(){
		if (Input.GetMouseButtonUp(0) && _oCbRelease != null){
			_oCbRelease(_oParams);
		}
	}
}
