/*
 * Keeps a hit-point pool: Start records the starting HP as full, and ApplyDamage lowers and clamps
 * it, reports the share lost, passes the remaining fraction to OnHPChanged and destroys the object
 * at zero.
 */
using UnityEngine;

namespace BelvaLia.Weapons
{
	public class DamageManager : MonoBehaviour {
		public int HP = 100;
		public AudioClip[] HitSound;
		public GameObject Effect;
		int _fullHP;
		public System.Action<float> OnHPChanged;
		// Use this for initialization
		void Start () {
			_fullHP = HP;
		}

		public float GetHPPercentValue()
		{
			return (float)HP/_fullHP;
		}

		public void ApplyDamage(int damage)
		{
			// Hits after HP has reached zero are ignored, so Dead is not triggered again.
			if(HP <= 0)
				return;
		
			if (HitSound.Length > 0)
				AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], transform.position);
		
			float before = GetHPPercentValue();
			// Negative damage heals, but never past the starting HP.
			HP = Mathf.Clamp (HP - damage, 0, _fullHP);
			// Reports the fraction of HP this hit took: 100 to 75 of 100 HP sends 0.25.
			singletonShare.Instance.applyDamage(before-GetHPPercentValue());
			if(OnHPChanged != null)
				OnHPChanged(GetHPPercentValue());
			if (HP == 0)
				Dead();
		}
	
		void Dead()
		{
			if(Effect)
			{
				Instantiate(Effect, transform.position, transform.rotation);
				Effect = null;
			}
			Destroy(gameObject);
			gameObject.SendMessage("OnDead", SendMessageOptions.DontRequireReceiver);
		}
	}
}
