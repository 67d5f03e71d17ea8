/*
 * Holds the tag strings for the player, AI cars and bonus objects.
 */
using UnityEngine;

public class Tags {
	public string player =  "Player";
	public string AI = "AI";
	public string Bonus = "Bonus";
}
