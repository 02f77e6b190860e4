using UnityEngine;
using UnityEngine.UI;

// Points that fly from where they were made to the score, which then refreshes.
public abstract class CBonusScoreBase : MonoBehaviour {
	public void add(int iPoints, Vector3 oFrom, Vector3 oTo){
		Text oText = transform.Find("Text").GetComponent<Text>();
		oText.text = (iPoints > 0 ? "+" : "") + iPoints;
		ctl_utils.setTextProps(oText, "fonts/arialbd", "FFFFFFFF", "000000FF");
		transform.position = new Vector3(oFrom.x, oFrom.y, -2f);
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(oTo.x, oTo.y, -2f), "time", 0.8f, "oncomplete", "_onScoreReached"));
	}

	private void _onScoreReached(){
		refreshGameScore();
		Destroy(gameObject);
	}

	protected abstract void refreshGameScore();
}
