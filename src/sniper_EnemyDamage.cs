/*
 * Tracks an enemy's hit points. On death it adds the last posted score to a shared total, counts
 * the kill and spawns a ragdoll. While the shared kill count stays within this enemy's spawn
 * budget, it also clones a replacement at a spawn point.
 */
using UnityEngine;
using UnityEngine.UI;

public class sniper_EnemyDamage : MonoBehaviour {

    public float hitPoints = 100.0f;
    public bool hit;
    private float hurdle_score = 5.0f;
    public GameObject ragdoll;
    public GameObject NewSoldier;
    public static float Score1;
    

    public bool dead;
    public static int Killed;

    public static int Scene_num_static = 0;
    public static float totalScore;
    public Transform inst_point;
    public int to_instantiate_updte;
    public int Eotrack;

    public int NewSoldier_num;
    public static int sniperKilled;
    private float fullHitPoints;

    // Use this for initialization
	void Start () {
		fullHitPoints = hitPoints;
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ApplyDamage(float damage)
    {
        // Clamps at zero, so 100 hit points taking 150 damage become 0 and trigger Die.
        if ((hitPoints - damage) > 0)
            hitPoints -= damage;
        else
            hitPoints = 0.0f;
        if ((hitPoints <= 0.0f) && (!dead))
        {
            gameObject.SendMessage("Die");
        }
    }

    public void score1(float Score)
    {
        // Score1 is static, so the latest value posted by any enemy is what the next death adds.
        Score1 = Score;

    }

    public void Die()
    {
        totalScore = totalScore + Score1;
        Killed++;
        Instantiate(ragdoll, transform.position, transform.rotation);
        Debug.Log("beforeLoop");
        Debug.Log("inside before Loop");
        // Killed is shared by all enemies, so with a budget of 3, the fourth kill overall spawns
        // no clone.
        if (Killed <= to_instantiate_updte)
        {
            Debug.Log("inside Loop");
            // This clones the current object, so the clone keeps this enemy's settings and its
            // budget, with the hit points it started with.
            GameObject copy = Instantiate(gameObject, inst_point.transform.position, inst_point.transform.rotation);
            copy.GetComponent<sniper_EnemyDamage>().hitPoints = fullHitPoints;
        }
        to_instantiate_updte--;
        Destroy(gameObject);
        dead = true;
    }
   
}
