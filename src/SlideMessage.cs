using UnityEngine;
using System.Collections;

/// <summary>
/// A text that slides in and out. Its position and size are fractions of the screen.
/// </summary>
public class SlideMessage : GUIRendererObject {

	protected string message;
	protected Rect destRect;
	protected Vector2 position;
	protected float width;
	protected float height;
	protected MultiResSkin skin;
	// A box is drawn behind the text; a button draws its own, so it passes false.
	protected bool drawBox;
	
	/// <summary>
	/// Position, width and height are fractions of the screen: on 960×640, (0.25, 0.5), 0.5 and 0.2
	/// give the rect (240, 320, 480, 128).
	/// </summary>
	public SlideMessage(Vector2 position, float width, float height, string message, MultiResSkin skin, bool drawBox = true) {
		this.position = position;
		this.width = width;
		this.height = height;
		this.message = message;
		this.skin = skin;
		this.drawBox = drawBox;
	}
	
	public override float getXLocation() {
		return position.x * Screen.width;
	}
	
	public override float getYLocation() {
		return position.y * Screen.height;
	}
	
	public override float getWidth() {
		return width * Screen.width;
	}
	
	public override float getHeight() {
		return height * Screen.height;
	}
	
	public void updateContent(string mess) {
		this.message = mess;
	}
	
	/// <summary>
	/// Only the name is kept, as the text; handler and enabled are ignored.
	/// </summary>
	public override void addRendererAction(string name, ActionClickHandler handler, bool enabled) {
		this.message = name;
	}
	
	public override void renderInternal() {
		// The skin is picked each frame from the current width, so a resized screen gets the
		// matching one.
		GUI.skin = skin.getGUISkinForScreenWidth(Screen.width);
		destRect = new Rect(getXLocation() + currentX, getYLocation() + currentY, getWidth(), getHeight());
		if (drawBox) {
			GUI.Box(destRect, "");
		}
		renderInternalControl();
	}
	
	protected virtual void renderInternalControl() {
		GUI.Label(destRect, message);
	}
	
	public void showDelayed(ShowDirection dir, float delay, MonoBehaviour runner) {
		runner.StartCoroutine(slideAfter(delay, dir, true));
	}
	
	public void hideDelayed(ShowDirection dir, float delay, MonoBehaviour runner) {
		runner.StartCoroutine(slideAfter(delay, dir, false));
	}
	
	/// <summary>
	/// The hide delay counts from when showing starts, so the timeout includes the slide-in.
	/// </summary>
	public void showTimeouted(float timeout, ShowDirection showDir, ShowDirection hideDir, MonoBehaviour runner) {
		show(showDir);
		hideDelayed(hideDir, timeout, runner);
	}
	
	IEnumerator slideAfter(float delay, ShowDirection dir, bool showing) {
		yield return new WaitForSeconds(delay);
		if (showing) {
			show(dir);
		} else {
			hide(dir);
		}
	}
}
