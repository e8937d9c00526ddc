/*
 * Wraps an immediate-mode GUI button with a caption, a click callback and an enabled flag, and
 * draws it into a given rect.
 */
using UnityEngine;

public class ButtonHandled  {

	string caption;
	ActionClickHandler clickHandler;
	bool enabled;
	
	public ButtonHandled(string c, ActionClickHandler ch) {
		this.caption = c;
		this.clickHandler = ch;
		this.enabled = true;
	}
	
	public void setEnabled(bool flag) {
		this.enabled = flag;
	}
	
	public void setCaption(string capt) {
		this.caption = capt;
	}
	
	public void render(int xx, int yy, int ww, int hh) {
		// A disabled button is drawn greyed and reports no click. GUI.enabled is reset to true
		// afterwards so later controls are not greyed too.
		GUI.enabled = enabled;
		if (GUI.Button(new Rect( xx, yy, ww, hh), caption)) {
			this.clickHandler();
		}
		GUI.enabled = true;
	}
}
