// Replacement for the tk2dSprite plug-in component: a sprite's colour, drawn nowhere.
using UnityEngine;

public class tk2dSprite : Component {
	public Color color = new Color (1, 1, 1, 1);
}
