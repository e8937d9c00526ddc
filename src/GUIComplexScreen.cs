/*
 * Base for menu-like screens that own a list of animated GUI renderers and a list of clickable
 * controls. Subclasses register objects through addRendererIfNeeded and addClickable. Both lists
 * are created lazily, so the loops return early when nothing has been registered. Each frame, a
 * subclass can call animateGUIObjects to move objects, renderGUIObjects to draw the ones that are
 * not hidden, and checkclickablePressed to route a mouse press.
 */
using UnityEngine;
using System.Collections;

public abstract class GUIComplexScreen : MonoBehaviour {
	
	protected ArrayList guiObjects;
	public Texture backgroundTexture;
	protected Rect backgroundRect;
	protected float scale;
	protected ArrayList clickableObjects;
	protected bool active;
	protected float defaultShowingSpeed = 1f;
	
	protected void initBackgroundRect() {
		// drawBackground reads this rect, so call this first. Otherwise the background is drawn
		// into an empty rect.
		backgroundRect = new Rect(0,0, Screen.width, Screen.height);
	}
	
	protected void addClickable(ClickableControl control) {
		if (clickableObjects == null)
			clickableObjects = new ArrayList();
		clickableObjects.Add(control);
	}
	
	public abstract void hide();
	public abstract void show();

	protected bool checkclickablePressed() {
		if (Input.GetMouseButtonDown(0) && clickableObjects != null) {
			// Input.mousePosition counts Y from the bottom, and GUI counts it from the top. For
			// example, on an 800-px screen a mouse y of 100 becomes 700.
			float yy = Screen.height - Input.mousePosition.y;
			for (int i = 0; i < clickableObjects.Count; i++) {
				// Only shown controls are tested. The loop stops at the first one that handles the
				// click, so later overlapping controls do not fire.
				if (((ClickableControl)clickableObjects[i]).isShown()) {
					if (((ClickableControl)clickableObjects[i]).checkClicked(Input.mousePosition.x, yy))
						return true;
				}
			}
		}
		return false;
	} 
	
	protected float getScalledSize(float originalSize, float scale) {
		return originalSize*scale;
	}
	
	protected float getCenterScaledPosForObject(float width, float sc) {
		float res= getScalledSize(width, sc);
		// Centres horizontally. For example, a 200-px width at scale 1.5 is 300 px, which on a
		// 1000-px screen starts at x = 350.
		return Screen.width / 2f - res/2;
	}
	
	protected float getCenterScaledPosForImage(Texture txt, float sc) {
		float res= getScalledSize(txt.width, sc);
		return Screen.width / 2f - res/2;
	}
	
	protected void addRendererIfNeeded(GUIRendererObject gobj) {
		if (guiObjects == null) {
			guiObjects = new ArrayList();
		}
		// The duplicate check stops an object from being rendered and animated twice per frame
		// when it is registered again.
		if (!guiObjects.Contains(gobj)) {
			guiObjects.Add(gobj);
		}
	}
	
	protected void calculateToScreenWidthScale(float patternWidthScreenScale) {
		// The scale is the screen size divided by a reference size. For example, 1000 / 500 gives
		// 2, so art drawn for the reference size is doubled.
		scale = Screen.width / patternWidthScreenScale;
	}
	
	protected void calculateToScreenHeightScale(float patternWidthScreenScale) {
		scale = Screen.height / patternWidthScreenScale;
	}
	
	protected void renderGUIObjects() {
		if (guiObjects == null)
			return;
			
		for (int i = 0; i < guiObjects.Count; i++) {
			GUIRendererObject gobj = (GUIRendererObject)guiObjects[i];
			renderGUIObject(gobj);
		}
	}
	
	protected void setAllShowingSpeed(float ss) {
		if (guiObjects == null)
			return;
		for (int i = 0; i < guiObjects.Count; i++) {
			GUIRendererObject gobj = (GUIRendererObject)guiObjects[i];
			gobj.setShowingSpeedFactor(ss);
		}
	}
	
	protected void animateGUIObjects() {
		if (guiObjects == null)
			return;
			
		for (int i = 0; i < guiObjects.Count; i++) {
			GUIRendererObject gobj = (GUIRendererObject)guiObjects[i];
			animateGUIObject(gobj);
		}
	}
	
	protected void renderGUIObject(GUIRendererObject obj) {
		if (obj != null && !obj.isHidden()) {
			obj.render();
		}
	}
	
	protected void animateGUIObject(GUIRendererObject obj) {
		if (obj != null) {
			obj.updateLocation();
		}
	}
	
	protected virtual void drawBackground() {
		GUI.DrawTexture(backgroundRect, backgroundTexture);
	}
	
	public bool isActive() {
		return active;
	}
}
