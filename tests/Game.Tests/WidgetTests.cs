/*
 * Tests the menu widgets on an empty scene. Each test builds a widget, steps it with
 * updateLocation, render or Host.Frame, and checks the rectangles in Host.gui, the handler count
 * and the values read back. Clicks come from setting Host.mouse and Host.mouseButton directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu-widget toolkit and the jobs that need no level: an empty scene.
/// </summary>
public class WidgetTests : Fixture {

	int clicks;

	public WidgetTests() {
		Host.Reset();
	}

	static void PressMouseAt(float x, float guiY) {
		// Input y counts from the bottom and GUI y from the top, so Screen.height minus guiY puts
		// the press where the GUI rects are measured.
		Host.mouse = new Vector3(x, Screen.height - guiY, 0);
		Host.mouseButton = true;
	}

	static MultiResSkin NewSkin() {
		MultiResSkin skin = new GameObject("skin").AddComponent<MultiResSkin>();
		skin.lowResSkin = new GUISkin();
		skin.hiResSkin = new GUISkin();
		return skin;
	}

	[Fact]
	public void ButtonsGridSizesFromTheScreenLaysOutRowByRowAndClicksOnlyEnabledButtons() {
		Screen.width = 1000;
		Screen.height = 1000;
		ButtonsGrid grid = new ButtonsGrid(3, 2, 0.1f, 0.1f, 0.1f);
		Assert.Equal(256, grid.getWidth());
		Assert.Equal(392, grid.getButtonHeight());
		for (int i = 0; i < 4; i++)
			grid.addButton("b" + i, () => clicks++, i != 3);
		grid.render();
		// On a 1000 by 1000 screen the columns sit 271 apart, the width 256 plus 15. The fourth
		// button wraps to a row 407 lower, the height 392 plus the same 15.
		Assert.Equal(new[] { 100f, 371, 642, 100 }, Host.gui.Select(c => c.rect.x));
		Assert.Equal(new[] { 100f, 100, 100, 507 }, Host.gui.Select(c => c.rect.y));
		// This press lands in the second button, which spans x 371 to 627 and is enabled. The next
		// lands in the fourth, which i != 3 disabled, so only one click counts.
		PressMouseAt(380, 110);
		grid.render();
		PressMouseAt(110, 510);
		grid.render();
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void MultiResSkinGivesTheLowResSkinUpTo640Pixels() {
		MultiResSkin skin = NewSkin();
		Assert.Same(skin.lowResSkin, skin.getGUISkinForScreenWidth(640));
		Assert.Same(skin.hiResSkin, skin.getGUISkinForScreenWidth(641));
	}

	[Fact]
	public void GameManagerFormatsTimeAndDrawsTheLoadingLabelOverItsShadow() {
		GameManagerScript manager = new GameObject("GameManager").AddComponent<GameManagerScript>();
		manager.loadingSkin = NewSkin();
		// 125.7 seconds is 2 minutes and 5 seconds, and the fraction is dropped.
		Assert.Equal("02:05", manager.formatTimeString(125.7f));
		Host.Frame();
		manager.renderLoadingLabel();
		Assert.Equal(new[] { "LOADING...", "LOADING..." }, Host.gui.Select(c => c.text));
		// The first call, set 3 to the right, is the shadow drawn under the label at 0.
		Assert.Equal(3, Host.gui[0].rect.x);
		Assert.Equal(0, Host.gui[1].rect.x);
		Assert.Same(manager.loadingSkin.hiResSkin, GUI.skin);
	}

	[Fact]
	public void PersistentDataLoaderKeepsLevelPointsAndRecordAcrossANewLoader() {
		PersistentDataLoader loader = new PersistentDataLoader();
		Assert.Equal(0, loader.getFinishedLevel());
		Assert.Equal(0, loader.getStoredPoints());
		Assert.Equal(-1, loader.getRecord());
		loader.setFinishedLevel(3);
		loader.storePoints(1200);
		loader.setRecord(3, 90);
		Host.Reset();
		loader = new PersistentDataLoader();
		Assert.Equal(3, loader.getFinishedLevel());
		Assert.Equal(1200, loader.getStoredPoints());
		Assert.Equal(90, loader.getRecord());
	}

	[Fact]
	public void SlideMessageSlidesInFromTheLeftAndOutToTheLeft() {
		SlideMessage message = new SlideMessage(new Vector2(0.25f, 0.5f), 0.5f, 0.2f, "hello", NewSkin());
		message.show(ShowDirection.RIGHT);
		message.render();
		// Showing RIGHT starts the label one width, 480, off the left edge.
		Assert.Equal(-480, Drawn("Label", "hello").rect.x);
		for (int i = 0; i < 30; i++)
			message.updateLocation();
		Assert.False(message.isShown() || message.isHidden());
		for (int i = 0; i < 30; i++)
			message.updateLocation();
		Assert.True(message.isShown());
		message.render();
		// On 960 by 640: 0.25 × 960 = 240, 0.5 × 640 = 320, 0.5 × 960 = 480 and 0.2 × 640 = 128.
		Assert.Equal(new Rect(240, 320, 480, 128), Drawn("Label", "hello").rect);
		message.hide(ShowDirection.LEFT);
		message.updateLocation();
		Assert.False(message.isShown() || message.isHidden());
		for (int i = 0; i < 60; i++)
			message.updateLocation();
		Assert.True(message.isHidden());
	}

	[Fact]
	public void ShowTimeoutedHidesTheMessageAfterItsTimeout() {
		SlideMessage message = new SlideMessage(new Vector2(0, 0.5f), 1, 0.2f, "bye", NewSkin());
		message.showTimeouted(1, ShowDirection.LEFT, ShowDirection.LEFT, new GameObject("runner").AddComponent<LevelMusic>());
		// Time.time counts frames at 60 a second, so each Host.Frame here is a sixtieth of the
		// one-second timeout.
		for (int i = 0; i < 60; i++) {
			Host.Frame();
			message.updateLocation();
		}
		Assert.True(message.isShown());
		for (int i = 0; i < 62; i++) {
			Host.Frame();
			message.updateLocation();
		}
		Assert.True(message.isHidden());
	}

	[Fact]
	public void ButtonRendererRunsItsHandlerOnAClickInsideOnlyWhileEnabled() {
		ButtonRenderer button = new ButtonRenderer(new Vector2(0.1f, 0.1f), 0.2f, 0.1f, "Go", () => clicks++, NewSkin());
		button.show(ShowDirection.STAY);
		button.updateLocation();
		// The button spans x 96 to 288 and GUI y 64 to 128, so x 300 misses and 100, 70 hits.
		PressMouseAt(300, 80);
		button.render();
		Assert.Equal(0, clicks);
		PressMouseAt(100, 70);
		button.render();
		Assert.Equal(1, clicks);
		button.setEnabled(false);
		button.render();
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void ClickableImagesGridLaysOutShowsHidesAndHitTestsTheRestingPlace() {
		ClickableImagesGrid grid = new ClickableImagesGrid(2, 2, new Vector2(0.1f, 0.1f), 0.5f, 0.5f, 0.01f);
		Texture texture = new Texture("tile", 100, 50);
		for (int i = 0; i < 3; i++)
			grid.addButton(texture, () => clicks++, true);
		Assert.Equal(new Vector2(339, 64), grid.getButton(1).getPosition());
		Assert.Equal(new Vector2(96, 188), grid.getButton(2).getPosition());
		grid.show(ShowDirection.RIGHT);
		// Hit tests use the resting place at 96, 64, even before any move: 100, 70 hits and 90, 70
		// falls just left of it.
		Assert.True(grid.checkClicked(100, 70));
		Assert.False(grid.checkClicked(90, 70));
		Assert.Equal(1, clicks);
		for (int i = 0; i < 60; i++)
			grid.updateLocation();
		Assert.True(grid.isShown());
		grid.hideButton(2, ShowDirection.STAY);
		grid.updateLocation();
		Assert.True(grid.isHidden());
		Assert.False(grid.isButtonHidden(0));
	}

	/// <summary>
	/// Opens the protected add and press checks to the test, with show and hide doing nothing.
	/// </summary>
	class MenuScreen : GUIComplexScreen {
		public void add(ClickableControl control) { addClickable(control); }
		public bool pressed() { return checkclickablePressed(); }
		public override void hide() { }
		public override void show() { }
	}

	[Fact]
	public void ComplexScreenFlipsTheMouseAndAsksOnlyShownControlsUntilTheFirstHit() {
		MenuScreen menu = new GameObject("menu").AddComponent<MenuScreen>();
		Texture texture = new Texture("tile", 100, 100);
		int[] hits = new int[3];
		for (int i = 0; i < 3; i++) {
			// Each pass gets its own copy, so each handler counts its own image and not the loop
			// variable's final value.
			int index = i;
			ClickableImage image = new ClickableImage(texture, 1, 0, 0, () => hits[index]++, true);
			// Image 0 is never shown, and images 1 and 2 are shown in place at 0, 0, so all three
			// overlap the press.
			if (i > 0) {
				image.show(ShowDirection.STAY);
				image.updateLocation();
			}
			menu.add(image);
		}
		PressMouseAt(10, 10);
		Assert.True(menu.pressed());
		// Image 0 is skipped as not shown, image 1 takes the hit, and image 2 is never asked.
		Assert.Equal(new[] { 0, 1, 0 }, hits);
	}
}
