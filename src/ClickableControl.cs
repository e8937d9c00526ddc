/// <summary>
/// Contract for controls that test a point for clicks and report visibility.
/// </summary>
public interface ClickableControl{
	bool checkClicked(float xx, float yy);
	bool isHidden();
	bool isShown();
} 
