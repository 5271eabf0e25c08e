/*
 * Holds the player's hit points and lowers them by damage, never below zero.
 */
using UnityEngine;

public class FPSPlayer : MonoBehaviour {

	public float hitPoints = 100;

	public void ApplyDamage(float damage)
	{
		if(hitPoints - damage > 0)
			hitPoints -= damage;
		else
			hitPoints = 0;
	}
}
