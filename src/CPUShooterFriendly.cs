/*
 * A CPUShooter variant whose Check always returns true, so the ship fires on every unpaused frame.
 */
using UnityEngine;

public class CPUShooterFriendly : CPUShooter {
	
	public CPUShooterFriendly () : base() {
	}
	
	protected override bool Check (Vector2 pos2D2) {
		return true;
	}
	
}
