// Plays the Unity host's part: builds one scene from the scripts, runs its frames, and does at fixed
// times what the rest of the game would do. Once a second of game time it prints what the scripts did.
using System;
using System.Linq;
using TouchControlsKit.Ugui;
using UnityEngine;

// Every GameObject joins Scene.objects as soon as it is constructed and starts active, so it takes
// part from the next Scene.Frame; every place keeps y at 0.
GameObject Place(string name, float x, float z)
{
	GameObject go = new GameObject(name);
	go.transform.position = new Vector3(x, 0f, z);
	return go;
}

// Scene.Frame and Physics.Raycast skip inactive objects, so their components never start, while
// Instantiate still makes active copies of them.
GameObject Inactive(string name)
{
	GameObject go = new GameObject(name);
	go.SetActive(false);
	return go;
}

// An asset does nothing in the scene; its copies remove themselves.
GameObject Prefab(string name)
{
	GameObject go = Inactive(name);
	go.AddComponent<destroyer>();
	return go;
}

// The player's Collider, the only one in this scene, is all that Physics.Raycast from the
// soldier's emitter can meet.
FPSPlayer player = Place("Player", 0f, 20f).AddComponent<FPSPlayer>();
player.gameObject.AddComponent<Collider>();

EnemyAI soldier = Place("Soldier", -5f, 0f).AddComponent<EnemyAI>();
soldier.gameObject.AddComponent<NavMeshAgent>();
soldier.soldierAnim = soldier.gameObject.AddComponent<Animator>();
EnemyDamage soldierDamage = soldier.gameObject.AddComponent<EnemyDamage>();
soldierDamage.selftime1 = 60f;
soldier.waypoints = new[] { Place("Waypoint 0", -5f, 0f), Place("Waypoint 1", 5f, 0f) };
soldier.coverPoint = Place("Cover", 0f, 5f);
soldier.muzzleFlash = Place("Muzzle flash", 0f, 5f).transform;
soldier.muzzleFlash.gameObject.AddComponent<Renderer>();
soldier.rayCastEmitter = Place("Ray emitter", 0f, 5f).transform;
// The emitter sits on the cover spot and is turned toward the player once, here, before any frame
// runs.
soldier.rayCastEmitter.LookAt(player.transform.position);
soldier.aimPoint = soldier.rayCastEmitter;
soldier.target = player.gameObject;
soldier.shootSound = Prefab("Shot sound");
soldier.bulletInstantiate = Prefab("Bullet");

GameObject[] markers = { Inactive("Aim marker 0"), Inactive("Aim marker 1"), Inactive("Aim marker 2") };
new GameObject("Aim markers").AddComponent<Aim_ai>().aim_num = markers;
Enemy_Ai aimAnimator = new GameObject("Aim animator").AddComponent<Enemy_Ai>();
aimAnimator.aim_anim = aimAnimator.gameObject.AddComponent<Animator>();

sniper_EnemyDamage sniper = Place("Sniper", 10f, 10f).AddComponent<sniper_EnemyDamage>();
sniper.ragdoll = Inactive("Ragdoll");
sniper.inst_point = Place("Sniper spawn", -10f, 10f).transform;
sniper.to_instantiate_updte = 1;

TouchManagerUgui touch = new GameObject("Touch manager").AddComponent<TouchManagerUgui>();

int frame = 0;
// Scene.Frame has already taken destroyed objects out of Scene.objects, so this counts live,
// active ones.
int Count(Func<GameObject, bool> which) => Scene.objects.Count(go => go.activeSelf && which(go));

void Run(float seconds)
{
	// At 0.02 s a frame, Run(8f) is 400 frames; rounding keeps float error in 8 / 0.02 from
	// dropping one.
	for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) {
		Scene.Frame();
		// frame keeps counting across all Run calls, so a report comes every 50 frames, once per
		// game second, and the printed seconds run on from call to call.
		if (++frame % 50 != 0)
			continue;
		// Animator bools that were never set read false, so this names the first of the five
		// states that is set, or none.
		string animation = new[] { "Idle", "Walk", "Run", "Attack", "Reload" }.FirstOrDefault(soldier.soldierAnim.GetBool) ?? "none";
		string markersOn = string.Join(",", Enumerable.Range(0, markers.Length).Where(m => markers[m].activeSelf));
		Console.WriteLine($"{frame / 50,2} s: soldier waypoint {soldier.currentindex} {animation}; player hp {player.hitPoints}; killed {EnemyDamage.Killed}, markers on [{markersOn}], aim Back {aimAnimator.aim_anim.GetBool("Back")}; snipers {Count(go => go.GetComponent<sniper_EnemyDamage>())}, ragdolls {Count(go => go.name == "Ragdoll")}, effects {Count(go => go.GetComponent<destroyer>())}; touches {touch.touchCount}");
	}
}

Run(8f);
EnemyAI.alert = true;
Run(8f);
Input.touchCount = 2;
Run(1f);
Input.touchCount = 0;
soldierDamage.ApplyDamage(60f);
soldierDamage.ApplyDamage(60f);
sniper.ApplyDamage(150f);
// Objects without the component give null here, which the implicit bool rejects; the replacement
// sniper is the copy that is not yet dead.
Scene.objects.Select(go => go.GetComponent<sniper_EnemyDamage>()).First(copy => copy && !copy.dead).ApplyDamage(150f);
Run(2f);
