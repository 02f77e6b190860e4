// A button whose listener takes the panels' params form.
public class CGfxButton : CClickArea {
	public delegate void ActionWithParam(params object[] aParam);

	public void addEventListener(int iEvent, ActionWithParam cbEvent, params object[] aParams){
		base.addEventListener(iEvent, oParams => cbEvent(aParams));
	}
}
