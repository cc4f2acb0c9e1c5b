using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// An element holding others. A GuiInventory on the same object is its screen, told around a show
/// and before a hide.
/// </summary>
public class SimpleGUIContainer : SimpleGUIElement
{
	protected List<SimpleGUIElement> children = new List<SimpleGUIElement>();
	
	public List<SimpleGUIElement> getChildren() { return children; }
	public void addChildElement(SimpleGUIElement elem) { children.Add(elem); }
	
	// The children leave this container; the GUI keeps no object tree, so the new parent is not kept.
	public void clearChildren(bool b, Transform parent) { children.Clear(); }
	
	public void clearSelection() {
		foreach (SimpleGUIElement elem in children) elem.stopAnimation();
	}
	
	// Places the auto-layout children in containerOrder, one under another from the top-left.
	public void layout() {
		float top = r.top;
		foreach (SimpleGUIElement elem in children.Where(c => c.useAutoLayout).OrderBy(c => c.containerOrder)) {
			elem.r.left = r.left;
			elem.r.top = top;
			top = elem.r.bottom;
		}
	}
	
	// Moves the container's top-left there, and its children with it.
	public void setPositionScreenAbsolute(Vector2 pos) {
		foreach (SimpleGUIElement elem in children) {
			elem.r.left += pos.x-r.left;
			elem.r.top += pos.y-r.top;
		}
		r.left = pos.x;
		r.top = pos.y;
	}
	
	public override void show(bool b) {
		GetComponent<GuiInventory>()?.preShowContents(this);
		base.show(b);
		GetComponent<GuiInventory>()?.postShowContents(this);
	}
	
	public override void hide(bool b) {
		GetComponent<GuiInventory>()?.preHideContents(this);
		base.hide(b);
	}
}
