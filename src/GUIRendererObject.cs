using UnityEngine;

/// <summary>
/// A GUI control that slides in and out of the screen. currentX and currentY are its offset from
/// where it rests; show and hide move them toward the side named by the ShowDirection.
/// </summary>
public abstract class GUIRendererObject {

	protected float currentX;
	protected float currentY;
	protected ShowState currShowState = ShowState.HIDDEN;
	protected ShowState prevShowState = ShowState.HIDDEN;
	
	protected float destX;
	protected float destY;
	protected float alpha = 1;
	protected float destAlpha = 1;
	protected float showingSpeedFactor = 1;
	
	/// <summary>
	/// A hidden control starts off the screen on the side it comes from: RIGHT comes in from the
	/// left edge, LEFT from the right one, UP from below the screen and DOWN from above.
	/// </summary>
	public virtual void show(ShowDirection dir, bool fade = false) {
		if (isHidden()) {
			currentX = dir == ShowDirection.RIGHT ? getOffscreenOffsetX(false) : dir == ShowDirection.LEFT ? getOffscreenOffsetX(true) : 0;
			currentY = dir == ShowDirection.DOWN ? getOffscreenOffsetY(false) : dir == ShowDirection.UP ? getOffscreenOffsetY(true) : 0;
			alpha = fade ? 0 : 1;
		}
		destX = 0;
		destY = 0;
		destAlpha = 1;
		currShowState = ShowState.SHOWING;
	}
	
	public virtual void hide(ShowDirection dir, bool fade = false) {
		if (isHidden())
			return;
		destX = dir == ShowDirection.LEFT ? getOffscreenOffsetX(false) : dir == ShowDirection.RIGHT ? getOffscreenOffsetX(true) : 0;
		destY = dir == ShowDirection.UP ? getOffscreenOffsetY(false) : dir == ShowDirection.DOWN ? getOffscreenOffsetY(true) : 0;
		destAlpha = fade ? 0 : alpha;
		currShowState = ShowState.HIDDING;
	}
	
	// The offset that puts the control just past the right (or bottom) edge, or else the left (or
	// top) one.
	float getOffscreenOffsetX(bool farSide) {
		return farSide ? Screen.width - getXLocation() : -(getXLocation() + getWidth());
	}
	
	float getOffscreenOffsetY(bool farSide) {
		return farSide ? Screen.height - getYLocation() : -(getYLocation() + getHeight());
	}
	
	/// <summary>
	/// Moves the offset toward its target by the speed factor times the screen's size each second,
	/// and the fade by the factor; the transition ends when all three get there.
	/// </summary>
	public virtual void updateLocation() {
		if (currShowState != ShowState.SHOWING && currShowState != ShowState.HIDDING)
			return;
		float step = showingSpeedFactor * Time.deltaTime;
		currentX = Mathf.MoveTowards(currentX, destX, step * Screen.width);
		currentY = Mathf.MoveTowards(currentY, destY, step * Screen.height);
		alpha = Mathf.MoveTowards(alpha, destAlpha, step);
		if (currentX == destX && currentY == destY && alpha == destAlpha) {
			currShowState = currShowState == ShowState.SHOWING ? ShowState.SHOWN : ShowState.HIDDEN;
		}
	}
	
	public virtual bool isHidden() {
		return currShowState == ShowState.HIDDEN;
	}
	
	public virtual bool isShown() {
		return currShowState == ShowState.SHOWN;
	}
	
	public void setHidden() {
		currShowState = ShowState.HIDDEN;
	}
	
	public virtual void setShowingSpeedFactor(float factor) {
		this.showingSpeedFactor = factor;
	}
	
	public void render() {
		Color prevColor = GUI.color;
		GUI.color = new Color(prevColor.r, prevColor.g, prevColor.b, prevColor.a * alpha);
		renderInternal();
		GUI.color = prevColor;
	}
	
	public abstract void renderInternal();
	public abstract float getWidth();
	public abstract float getHeight();
	public abstract void addRendererAction(string name, ActionClickHandler handler, bool enabled);
	
	public virtual float getXLocation() {
		return 0;
	}
	
	public virtual float getYLocation() {
		return 0;
	}
}
