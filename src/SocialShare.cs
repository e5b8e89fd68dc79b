/*
 * Derives from _SocialShare without adding or overriding any members.
 */
using UnityEngine;

using IxlaVel.Gaming.Engine;

public class SocialShare : _SocialShare
{	
	
}
