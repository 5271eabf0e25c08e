using UnityEngine;
using UnityEngine.UI;

public class Enemy_Ai : MonoBehaviour {

	public Animator aim_anim;

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The flags are static, so any enemy's death turns every aim animator to Back.
		if (EnemyDamage.aimdead == true || EnemyDamage.timeaimdead == true)
			Aimdead ();
	}

	void Aimdead()
	{
		aim_anim.SetBool ("Back", true);
		aim_anim.SetBool ("Front", false);
	}
}
