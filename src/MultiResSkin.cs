/*
 * Returns hiResSkin only for widths above 640 pixels, so a 640-pixel screen still gets lowResSkin.
 */
using UnityEngine;

public class MultiResSkin : MonoBehaviour {
	public GUISkin lowResSkin;
	public GUISkin hiResSkin;
	
	int lowResSkinWidthMax = 640;
	
	public GUISkin getGUISkinForScreenWidth(int screenWidth) {
		if(screenWidth > lowResSkinWidthMax ) {
			return hiResSkin;
		}
		
		return lowResSkin;
	}
	
}
