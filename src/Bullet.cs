/*
 * Bullet declares no members, so all its behaviour comes from Projectile.
 */
using UnityEngine;

public class Bullet : Projectile {
	#region Variables
	#endregion
	
	#region OnTriggerEnter
	
	#endregion
}
