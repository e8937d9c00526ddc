/*
 * Lays out a fixed-size grid of GUI buttons inside screen margins and draws them in the order they
 * were added. Button size is worked out once, in the constructor, from the current screen size.
 * render then places each button row by row, shifted by the offsets set through setXOffset and
 * setYOffset. Index-based setters change buttons in insertion order.
 */
using UnityEngine;
using System.Collections;

public class ButtonsGrid {

	private int columns;
	private int rows;
	private int padding;
	protected float paddingFactor = 0.015f;
	
	private float buttonMarginXPercent;
	private float buttonMarginTopPercent;
	private float buttonMarginBottomPercent;
	
	private ArrayList buttons;
	
	private int xmargin;
	private int ymargin;
	
	private int buttonWidth;
	private int buttonHeight;
	
	private float currentX;
	private float currentY;
	
	public ButtonsGrid(int cols, int rs, float margXPerc, float margTopPerc, float margBottomPerc) {
		this.columns = cols;
		this.rows = rs;
		this.buttonMarginXPercent = margXPerc;
		this.buttonMarginTopPercent = margTopPerc;
		this.buttonMarginBottomPercent = margBottomPerc;
		this.buttons = new ArrayList();
		// Padding scales with screen height. For example, 0.015 * 800 gives 12 pixels.
		this.padding = (int)(this.paddingFactor * Screen.height);
		this.xmargin = (int)(this.buttonMarginXPercent * Screen.width);
		int widthAvailable = Screen.width - 2 *this.xmargin;
		// Integer math on a 1000-wide screen with a 0.1 margin: xmargin is 100 and 800 px are
		// left, so 3 columns give (800 - 2*12) / 3 = 258.
		this.buttonWidth = (widthAvailable - (this.columns - 1) * this.padding) / this.columns;
		this.ymargin = (int)(this.buttonMarginTopPercent * Screen.height);
		int heightMargin = (int)(this.buttonMarginBottomPercent * Screen.height);
		int heightAvailable = Screen.height - this.ymargin - heightMargin;
		// Rows only set the button height. Buttons added beyond rows*columns are still drawn, in
		// further rows below the planned area.
		this.buttonHeight = (heightAvailable - (this.rows - 1) * this.padding) / this.rows;
	}
	
	public void addButton(string name, ActionClickHandler handler, bool enabled) {
		ButtonHandled newButton = new ButtonHandled(name, handler);
		newButton.setEnabled(enabled);
		this.buttons.Add(newButton);
	}
	
	public void setXOffset(float xx) {
		this.currentX = xx;
	}
	
	public void setYOffset(float yy) {
		this.currentY = yy;	
	}
	
	public float getWidth() {
		return this.buttonWidth;
	}
	
	public float getButtonHeight() {
		return this.buttonHeight;
	}
	
	public void setButtonLabel(int index, string label) {
		ButtonHandled bt = (ButtonHandled)buttons[index];
		bt.setCaption(label);	
	}
	
	public void setButtonEnabled(int index, bool en) {
		ButtonHandled bt = (ButtonHandled)buttons[index];
		bt.setEnabled(en);	
	}
	
	public void render() {
		int rowIndex = 0;
		int colIndex = 0;
		// Each step moves by one button size plus one padding. Pixel remainders from the integer
		// division are left at the right and bottom edges.
		int offx = buttonWidth + padding;
		int offy = buttonHeight + padding;
		
		for (int i = 0; i < this.buttons.Count; i++) {
			ButtonHandled bt = (ButtonHandled)buttons[i];
			bt.render((int)currentX + this.xmargin + colIndex*offx, (int)currentY + this.ymargin + rowIndex * offy, this.buttonWidth, this.buttonHeight);
			colIndex ++;
			// Wraps to the next row after every `columns` buttons, so buttons fill each row left
			// to right.
			if (colIndex == this.columns) {
				colIndex = 0;
				rowIndex++;
			}
		}
	}
}
