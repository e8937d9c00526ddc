using UnityEngine;

public class ButtonRenderer : SlideMessage {

	protected ActionClickHandler clickHandler;
	protected bool enabled;
	
	public ButtonRenderer(Vector2 pp, float ww, float hh, string c, ActionClickHandler ch, MultiResSkin skin): base(pp, ww, hh, c, skin, false) {
		this.clickHandler = ch;
		this.enabled = true;
	}

	public override void addRendererAction(string name, ActionClickHandler handler, bool enabled) {
		this.message = name;
		this.enabled = enabled;
		this.clickHandler = handler;
	}
	
	public void setEnabled(bool flag) {
		this.enabled = flag;
	}
	
	public void setCaption(string capt) {
		this.message = capt;
	}
	
	protected override void renderInternalControl() {
		GUI.enabled = this.enabled;
		// A disabled button is drawn greyed and reports no click, so the handler runs only when the
		// button is enabled and has been clicked. A null handler is skipped.
		if (GUI.Button(this.destRect, message)) {
			if (clickHandler != null) {
				clickHandler();
			}	
		}
		GUI.enabled = true;
	}
}
