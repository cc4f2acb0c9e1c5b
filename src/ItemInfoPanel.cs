using UnityEngine;

public class ItemInfoPanel : MonoBehaviour
{
	public static ItemInfoPanel instance;
	public SimpleGUIElement labelName;
	public SimpleGUIElement labelCategory;
	
	void Awake() {
		instance = this;
	}
	
	public void showItem(ItemInstance item) {
		labelName.setLabelText(item.def.name);
		labelCategory.setLabelText(item.def.category.ToString());
		labelName.show(false);
		labelCategory.show(false);
	}
	
	public void hideItem() {
		labelName.hide(false);
		labelCategory.hide(false);
	}
	
	public SimpleGUIElement getBottomElement() {
		return labelCategory;
	}
}
