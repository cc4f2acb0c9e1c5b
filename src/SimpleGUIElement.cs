using UnityEngine;

/// <summary>
/// A label, button or list quad, with its screen rect and the screen that receives its clicks.
/// </summary>
public class SimpleGUIElement : MonoBehaviour
{
	// A screen rect, y down.
	public class Rect
	{
		public float left, top, height = 20;
		public float bottom { get { return top+height; } }
	}
	
	public string elemData1;
	public string labelText;
	public int containerOrder;
	public bool useAutoLayout;
	public Rect r = new Rect();
	public GuiInventory screen;
	public bool isVisible;
	public bool isAnimating;
	protected object dataObject;
	
	public void setLabelText(string text) { labelText = text; }
	public object getDataObject() { return dataObject; }
	public void setDataObject(object data) { dataObject = data; }
	public void stopAnimation() { isAnimating = false; }
	
	// b animates the change, which this GUI does not draw.
	public virtual void show(bool b) { isVisible = true; }
	public virtual void hide(bool b) { isVisible = false; }
}
