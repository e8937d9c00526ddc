/*
 * Draws a texture at a fixed scaled size and position, greyed out when disabled, and runs a
 * handler when a click falls inside its area. The base renderer's show state and current offsets
 * decide where the image is drawn. checkClicked always tests against the resting position.
 */
using UnityEngine;

public class ClickableImage : GUIRendererObject, ClickableControl {
	
	protected Texture gtexture;
	protected float scale;
	protected int posxint;
	protected int posyint;
	protected float destW;
	protected float destH;
	protected ActionClickHandler handler;
	protected bool enabled;
	
	protected Rect destRect;
	
	protected Color prevColor;
	protected Color disabledColor = new Color(1, 1, 1, 0.3f);
	protected Color enabledColor = new Color(1, 1, 1, 1f);
	
	public ClickableImage(Texture texture, float scale, float posx, float posy, ActionClickHandler handler, bool enabled) {
		this.gtexture = texture;
		this.scale = scale;
		this.posxint = (int)posx;
		this.posyint = (int)posy;
		this.updateSize();
		this.handler = handler;
		this.enabled = enabled;
	}
	
	protected void updateSize() {
		// The size comes from the texture given to the constructor. setImage does not call this,
		// so a new texture is fitted into the old size with ScaleToFit.
		this.destW = scale  * gtexture.width;
		this.destH = scale * gtexture.height;	
	}
		
	public override float getXLocation() {
		return posxint;
	}
	
	public override float getYLocation() {
		return posyint;
	}
	
	public override void addRendererAction(string name, ActionClickHandler handler, bool enab) {
		this.handler = handler;
		this.enabled = enab;
	}
	
	public override void renderInternal() {
		if (!enabled) {
			// The previous tint is saved only on disabled frames, and it is restored from the same
			// value below.
			prevColor = GUI.color;
			GUI.color = disabledColor;
		}
		// The rect is rebuilt only when the image becomes visible coming from a state other than
		// SHOWN. Once shown, it keeps the rect it was given then.
		if (this.prevShowState != ShowState.SHOWN && !isHidden()) {
			this.destRect = new Rect(this.currentX + posxint, this.currentY + posyint, destW, destH);
		}
		this.prevShowState = currShowState;
		GUI.DrawTexture(destRect, gtexture, ScaleMode.ScaleToFit);
		if (!enabled) {
			GUI.color = prevColor;
		}
	}
	
	public override float getHeight() {
		return this.destH;
	}
	
	public override float getWidth() {
		return this.destW;
	}
	
	public void setEnabled(bool enabled) {
		this.enabled = enabled;
	}
	
	public void setImage(Texture text) {
		this.gtexture = text;
	}
	
	public Vector2 getPosition() {
		return new Vector2(posxint, posyint);
	}
	
	public bool checkClicked(float cx, float cy) {
		// The test uses posxint and posyint without the current animation offset, so it matches
		// where the image rests, not where it is mid-slide. A disabled image never handles a
		// click.
		if (enabled && cx >= this.posxint && cx <=  this.posxint + this.destW && 
			cy >= this.posyint && cy <= this.posyint + this.destH) {
			this.handler();
			return true;
		}
		return false;
	}
}
