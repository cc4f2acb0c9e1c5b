using UnityEngine;

/// <summary>
/// The GUI root: its screens, the unscaled frame time, and the entry for clicks on elements.
/// </summary>
public class SimpleGUI : MonoBehaviour
{
	public static SimpleGUI instance;
	public SimpleGUIContainer[] screens;
	public float timeDeltaReal;
	protected float timeLastReal;
	
	void Awake() {
		instance = this;
		timeLastReal = Time.realtimeSinceStartup;
	}
	
	void Update() {
		timeDeltaReal = Time.realtimeSinceStartup - timeLastReal;
		timeLastReal = Time.realtimeSinceStartup;
	}
	
	public void showOnlyElementsWithTag(string tag) {
		foreach (SimpleGUIContainer screen in screens) {
			if (screen.gameObject.tag == tag) {
				screen.show(false);
			} else if (screen.isVisible) {
				screen.hide(false);
			}
		}
	}
	
	// A click on an element; a button of the confirm dialog also closes the dialog.
	public void onClick(SimpleGUIElement elem) {
		GuiConfirmDialog dialog = GuiConfirmDialog.instance;
		if (elem == dialog.btnConfirm || elem == dialog.btnCancel) dialog.hide(false);
		elem.screen.onClick(elem);
	}
}
