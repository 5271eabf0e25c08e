/*
 * Tracks one enemy's hit points and updates kill and score totals in static fields shared by every
 * enemy. Each time selftime1 seconds pass, Update starts timedie, which removes the enemy 3 s
 * later unless it is already dead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyDamage : MonoBehaviour {
	
	public float hitPoints = 100;
	public bool hit = false;
	public bool dead = false;
	public static int Score1 = 0;
	public static int totalScore = 1;
	public static int Killed = 0;
	public static int killToComplete = 0;
	public static bool aimdead = false;
	public float selftimer;
	public float selftime1;
    public static bool timeaimdead= false;
	// Use this for initialization
	void Start () {
		selftimer = selftime1;
        aimdead = false;
        timeaimdead = false;
    }


	// Update is called once per frame
	void Update () {
		selftimer -= Time.deltaTime;
		if (selftimer <= 0) {
			selftimer = selftime1;
			StartCoroutine (timedie());
		}
    }

	void FixedUpdate()
	{
	}

	public void ApplyDamage(float damage)
	{
		if(hitPoints - damage > 0)
			hitPoints -= damage;
		else
			hitPoints = 0;
		if (hitPoints <= 0 && !dead)
		{
			// SendMessage reaches Die on any component of this GameObject. Because Die sets dead,
			// it cannot be triggered twice.
			SendMessage("Die");
		}
	}

	public void score1( int Score)
    {
		Score1 = Score;
    }

	public void Die()
	{
		Killed += 1;
		killToComplete++;
		totalScore += Score1;
		aimdead = true;
		Destroy(this.gameObject, 0.1f);
		dead = true;
	}

	IEnumerator timedie()
	{
		yield return new WaitForSeconds (3);
		if (dead)
			yield break;
		// Timed removal adds to Killed but not to killToComplete or totalScore.
		Killed += 1;
		timeaimdead = true;
		Destroy(this.gameObject, 0.8f);
		dead = true;
	}
}
