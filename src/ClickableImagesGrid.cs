/*
 * Lays out image buttons in a grid and passes show, hide, animation, rendering and click tests on
 * to each image. Each image is scaled to the column width when added, and its position comes from
 * its insertion index. The last-added image stands for the whole grid in the show-state queries
 * and in the height.
 */
using UnityEngine;
using System.Collections;

public class ClickableImagesGrid : GUIRendererObject, ClickableControl {
	
	protected int columns;
	protected int rows;
	protected float padding;
	protected Vector2 position;
	protected ArrayList buttons;
	private float buttonWidth;
	private float buttonHeight;
	
	protected float scale;
	
	protected int currentButtonIndex;
	
	protected float lastScale;
	
	public ClickableImagesGrid(int cols, int rs, Vector2 pos, float width, float height, float paddingFactor) {
		this.columns = cols;
		this.rows = rs;
		this.buttons = new ArrayList();
		// Width, height and position are fractions of the screen, turned into pixels here. Padding
		// is a fraction of the screen height.
		width *= Screen.width;
		height *= Screen.height;
		this.padding = Screen.height * paddingFactor;
		// For example, a width of 0.6 on a 1000-px screen, with 3 columns and 10 px padding, gives
		// (600 - 20) / 3 = 193.3 px per column.
		this.buttonWidth = ((width - (this.columns - 1) * padding) / columns);
		this.position = new Vector2(Screen.width * pos.x, Screen.height * pos.y);
		this.currentY = this.position.y;
		this.currentX = this.position.x;
		this.currentButtonIndex = 0;
	}
	
	protected void updateCurrentPosAndScale(Texture txt) {
		// The scale makes the texture fill the column width exactly, so textures of different
		// widths end up equally wide.
		scale = this.buttonWidth / txt.width;
		lastScale = scale;
		currentX = this.position.x + (currentButtonIndex % columns) * (buttonWidth + this.padding);
		// Integer division gives the row. With 3 columns and a 200-px column, a 100x50 texture
		// gets scale 2, and index 4 lands in column 1, row 1: x = pos.x + (200 + pad), y = pos.y +
		// (100 + pad). The row pitch uses the height of the image being added, so mixed heights
		// can misalign rows.
		currentY = this.position.y + (currentButtonIndex / columns) * (txt.height * scale + this.padding);
	}
	
	public void addButton(Texture txt, ActionClickHandler handler, bool enabled) {
		updateCurrentPosAndScale(txt);
		ClickableImage newButton = new ClickableImage(txt, scale, currentX, currentY, handler, enabled);
		this.buttons.Add(newButton);
		this.currentButtonIndex++;
	}
	
	public float getLastButtonScale() {
		return this.lastScale;
	}
	
	public override void setShowingSpeedFactor(float sp) {
		for (int i = 0; i < buttons.Count; i++) {
			((GUIRendererObject)buttons[i]).setShowingSpeedFactor(sp);
		}
	}
	
	public override void show(ShowDirection dir, bool fade = false) {
		for (int i = 0; i < buttons.Count; i++) {
			((GUIRendererObject)buttons[i]).show(dir, fade);
		}
	}
	
	public override void hide(ShowDirection dir, bool fade = false) {
		for (int i = 0; i < buttons.Count; i++) {
			((GUIRendererObject)buttons[i]).hide(dir, fade);
		}
	}
	
	public override void updateLocation() {
		for (int i = 0; i < buttons.Count; i++) {
			((GUIRendererObject)buttons[i]).updateLocation();
		}
	}
	
	public void hideButton(int index, ShowDirection dir, bool fade = false) {
		// The guard keeps an already hidden button from starting its hide again. showButton does
		// the same for buttons that are already shown.
		if (!((GUIRendererObject)buttons[index]).isHidden())
			((GUIRendererObject)buttons[index]).hide(dir, fade);
	}
	
	public ClickableImage getButton(int index) {
		return (ClickableImage)buttons[index];
	}
	
	public void setHiddenButton(int index) {
		((GUIRendererObject)buttons[index]).setHidden();
	}
	
	public void showButton(int index, ShowDirection dir, bool fade = false) {
		if (!((GUIRendererObject)buttons[index]).isShown())
			((GUIRendererObject)buttons[index]).show(dir, fade);
	}
	
	public override bool isHidden() {
		// An empty grid counts as hidden and as not shown.
		return buttons.Count > 0 ? ((GUIRendererObject)buttons[buttons.Count - 1]).isHidden() : true;
	}
	
	public override bool isShown() {
		return buttons.Count > 0 ? ((GUIRendererObject)buttons[buttons.Count - 1]).isShown() :  false;
	}
	
	public override void renderInternal() {
		for (int i = 0; i < buttons.Count; i++) {
			((GUIRendererObject)buttons[i]).renderInternal();
		}
	}
	
	public override float getWidth() {
		return this.buttonWidth + (buttonWidth + this.padding) * (columns - 1);
	}
	
	public override float getHeight() {
		// The height assumes every row is as tall as the last-added image.
		float res = buttons.Count > 0 ? rows* ((GUIRendererObject)buttons[buttons.Count - 1]).getHeight() : 0;
		res += (rows - 1) * this.padding;
		return res;
	}
	
	public void setButtonEnabled(int index, bool en) {
		ClickableImage clb = (ClickableImage)buttons[index];
		clb.setEnabled(en);
	}
	
	public override void addRendererAction(string name, ActionClickHandler handler, bool enabled) {
		
	}
	
	 public bool checkClicked(float xx, float yy) {
		bool clicked = false;
		for (int i = 0; i < buttons.Count; i++) {
			// The |= keeps testing every image after a hit, so every enabled image under the point
			// runs its handler.
			clicked |= ((ClickableImage)buttons[i]).checkClicked(xx, yy);
		}
		return clicked;
	}
	
	public bool isButtonHidden(int index) {
		return ((GUIRendererObject)buttons[index]).isHidden();
	}
}
