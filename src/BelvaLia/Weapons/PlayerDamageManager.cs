/*
 * Player variant: entering a Ground or Wall trigger deals GroundDamage, and entering Water ends
 * the game through GameManager.
 */
using UnityEngine;

namespace BelvaLia.Weapons
{
	public class PlayerDamageManager : BelvaLia.Weapons.DamageManager {
		public int GroundDamage = 50;
		void OnTriggerEnter(Collider other)
		{
			if(other.gameObject.tag == "Ground" || other.gameObject.tag == "Wall")
				ApplyDamage(GroundDamage);
			if(other.gameObject.tag == "Water")
				GameManager.Instance.GameLoose(0);
		}
	}
}
