/*
 * Holds fixed level-select text: a prompt message, a locked-level message, five mode descriptions,
 * five mode names and three AI level values.
 */
using UnityEngine;

public class Mission {
	public string defaultString = "SELECT YOUR LEVEL !!!\nNOTE : TAP THE IMAGE TO VIEW MISSION'S DETAIL";
	public string selectAgain = "THIS IS LOCKED LEVEL"; 
	public string[] mision = new string[]{
		"In this mode you will start endless drive on straight highway, Challenge is to cover max distance and earning points to unlock other upgrades & vehicles. During drive if car hits another vehicle on the road then mission failed",
		"In this mode you have to cover given distance in given time, for example in 4 min time you have to cover 40 km drive.",
		"In this mode you will start endless drive on straight highway and AI traffic will be increased.",
		"In this mode user will start endless drive on straight highway , gold coins will be placed on road. You have to catch these gold coins which will reward them extra points & money.",
		"You have to maintain speed above 50KM and will do endless driving on the road. If you reduced speed less than 50KM game will over and level will fail. "};

	/// <summary>
	/// The names follow the same order as the descriptions in mision, so one index pairs a name
	/// with its description.
	/// </summary>
	public string[] nameMode = new string[]{
		"Endless Race",
		"Time Trail",
		"Extreme Traffic Rush",
		"Hit Or Miss",
		"Turbo Charge"
	};

	public int[] AILevel = new int[] {
		1,
		2,
		3
	};
}
