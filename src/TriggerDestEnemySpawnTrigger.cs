/*
 * Shows or hides its own object when a source trigger wakes it.
 */
using UnityEngine;

public class TriggerDestEnemySpawnTrigger : MonoBehaviour 
{
	public void Wake(bool a_value)
	{
		gameObject.active = a_value;
	}
}
