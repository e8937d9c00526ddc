/// <summary>
/// SHOWING and HIDDING are transitions that end in SHOWN and HIDDEN.
/// </summary>
public enum ShowState{
	SHOWING, //shows the buttons
	SHOWN, //buttons are shown
	HIDDING, //hides the buttons
	HIDDEN, //buttons are hidden
	HIDDING_TEMPORALY, //hiding the buttons temporarily because we are switching to another button or the button was clicked
	HIDDEN_TEMPORALY //this is not the "real" hidden state, because the buttons where hidden by another button, they are not explicitly hidden
}
