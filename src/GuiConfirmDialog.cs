/// <summary>
/// Asks a question with two buttons; SimpleGUI hides it on a click of either and hands the button,
/// with its command and data, to the target screen's onEvent.
/// </summary>
public class GuiConfirmDialog : SimpleGUIContainer
{
	public static GuiConfirmDialog instance;
	public SimpleGUIElement labelQuestion;
	public SimpleGUIElement btnConfirm;
	public SimpleGUIElement btnCancel;
	
	void Awake() {
		instance = this;
	}
	
	// b and the time are for animation, which this GUI does not draw.
	public void showConfirmDialog(GuiInventory target, bool b, string text, object data, string confirmCmd, string cancelCmd, float time) {
		labelQuestion.setLabelText(text);
		configureButton(btnConfirm, target, data, confirmCmd);
		configureButton(btnCancel, target, data, cancelCmd);
		show(false);
	}
	
	protected void configureButton(SimpleGUIElement btn, GuiInventory target, object data, string cmd) {
		btn.screen = target;
		btn.setDataObject(data);
		btn.elemData1 = cmd;
	}
}
