// Stand-in for the iTween animation library: MoveTo, ScaleTo and ValueTo with linear easing, advanced each frame
// by Time.deltaTime as a component of the tweened object (so a tween dies with its object).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private string _szType;
    private Hashtable _oArgs;
    private float _fTime, _fDelay, _fElapsed;
    private bool _bBegun, _bLocal;
    private Vector3 _vFrom, _vTo;
    private float _fFrom, _fTo;

    // the tweens still to run on active objects
    public static int running()
    {
        int iCount = 0;
        foreach (GameObject o in CEngine.objects()) if (o.activeInHierarchy) iCount += o._aComponents.FindAll(c => c is iTween && c).Count;
        return iCount;
    }

    public static Hashtable Hash(params object[] aArgs)
    {
        Hashtable oHash = new Hashtable();
        for (int i = 0; i + 1 < aArgs.Length; i += 2) oHash[aArgs[i]] = aArgs[i + 1];
        return oHash;
    }

    public static void MoveTo(GameObject oTarget, Hashtable oArgs) { launch(oTarget, "move", oArgs); }
    public static void ScaleTo(GameObject oTarget, Hashtable oArgs) { launch(oTarget, "scale", oArgs); }
    public static void ValueTo(GameObject oTarget, Hashtable oArgs) { launch(oTarget, "value", oArgs); }

    private static void launch(GameObject oTarget, string szType, Hashtable oArgs)
    {
        iTween oTween = oTarget.AddComponent<iTween>();
        oTween._szType = szType;
        oTween._oArgs = oArgs;
        // Only time, delay and islocal are read at launch. This stub ignores iTween's easetype,
        // speed and looptype, so every tween runs once over its time.
        oTween._fTime = oArgs.ContainsKey("time") ? Convert.ToSingle(oArgs["time"]) : 1f;
        oTween._fDelay = oArgs.ContainsKey("delay") ? Convert.ToSingle(oArgs["delay"]) : 0f;
        oTween._bLocal = oArgs.ContainsKey("islocal") && (bool)oArgs["islocal"];
    }

    private float arg(string szKey, float fDefault) { return _oArgs.ContainsKey(szKey) ? Convert.ToSingle(_oArgs[szKey]) : fDefault; }

    private Vector3 current()
    {
        if (_szType == "scale") return transform.localScale;
        return _bLocal ? transform.localPosition : transform.position;
    }

    // the start values are taken when the delay is over; a newer tween of the same kind stops an older one
    private void begin()
    {
        _bBegun = true;
        foreach (iTween oOther in gameObject._aComponents.FindAll(c => c is iTween))
        {
            if (oOther != this && oOther._bBegun && oOther._szType == _szType && _szType != "value") oOther.stop();
        }
        if (_szType == "value")
        {
            _fFrom = arg("from", 0);
            _fTo = arg("to", 1);
            return;
        }
        _vFrom = current();
        Vector3 vTo = _oArgs.ContainsKey(_szType == "move" ? "position" : "scale") ? (Vector3)_oArgs[_szType == "move" ? "position" : "scale"] : _vFrom;
        _vTo = new Vector3(arg("x", vTo.x), arg("y", vTo.y), arg("z", vTo.z));
    }

    private void apply(float fT)
    {
        if (_szType == "value")
        {
            gameObject.SendMessage((string)_oArgs["onupdate"], _fFrom + (_fTo - _fFrom) * fT);
            return;
        }
        Vector3 v = _vFrom + (_vTo - _vFrom) * fT;
        if (_szType == "scale") transform.localScale = v;
        else if (_bLocal) transform.localPosition = v;
        else transform.position = v;
    }

    private void stop()
    {
        if (!this) return;
        Destroy(this);
        _bDestroyed = true;
    }

    void Update()
    {
        if (_bDestroyed) return;
        _fElapsed += Time.deltaTime;
        if (_fElapsed < _fDelay) return;
        if (!_bBegun) begin();
        // Progress here is linear, whereas iTween's default ease type is easeOutExpo. A time of
        // zero or less jumps straight to the end.
        float fT = _fTime <= 0 ? 1 : Math.Min(1, (_fElapsed - _fDelay) / _fTime);
        apply(fT);
        if (fT < 1) return;
        stop();
        if (_oArgs.ContainsKey("oncomplete"))
        {
            GameObject oTarget = _oArgs.ContainsKey("oncompletetarget") ? (GameObject)_oArgs["oncompletetarget"] : gameObject;
            if (oTarget) oTarget.SendMessage((string)_oArgs["oncomplete"], _oArgs["oncompleteparams"]);
        }
    }
}
