/*
 * Declares Button as a subclass of _Button that adds no members.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;
public class Button : _Button {
	
}
