/*
 * At startup, sets the sibling Button's touch buffer width to screen width divided by bufferWidth.
 */
using UnityEngine;

public class BufferManager : MonoBehaviour
{
	//Variables
	public float bufferWidth;
	Button buttonObj;
	
	// Use this for initialization
	void Start ()
	{
		buttonObj = GetComponent<Button>();
		buttonObj.TouchBuffer.width = Screen.width / bufferWidth;
	}
}
