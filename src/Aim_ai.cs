using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Switches on the marker for the current kill count; markers are only ever switched on here.
/// </summary>
public class Aim_ai : MonoBehaviour {
	public GameObject[] aim_num;
	public int aimindex;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		aimindex = EnemyDamage.Killed;
		// Once the kill count passes the last marker, nothing more is shown.
		if(aimindex <= (aim_num.Length - 1))
			aim_num [aimindex].SetActive (true);
	}
}
