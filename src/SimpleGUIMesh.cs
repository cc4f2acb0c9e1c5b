using UnityEngine;

/// <summary>
/// An element drawn as a coloured mesh: setColor sets the colour, updateColors puts it on the mesh.
/// </summary>
public class SimpleGUIMesh : SimpleGUIElement
{
	public bool isEnabled = true;
	public Color color = Color.white;
	public Color meshColor = Color.white;
	
	public void setColor(Color c) { color = c; }
	public void updateColors() { meshColor = color; }
}
