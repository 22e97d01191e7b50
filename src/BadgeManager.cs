/*
 * A plain class, not a component, with only an empty constructor.
 */
using UnityEngine;

public class BadgeManager {

	//constructor
	public BadgeManager()
	{
		
	}
	
	
}
