// Stand-in for ex2D's exSpriteFont (bitmap-font text renderer): keeps the text and font; nothing is drawn.
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
	public string text;
	public exBitmapFont fontInfo;
}
