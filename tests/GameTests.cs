using System;
using System.Linq;
using TouchControlsKit;
using TouchControlsKit.Ugui;
using UnityEngine;
using Xunit;

// The tests share static state (kill counts, scores, flags, the alert, the scene): one class, run in order.
public class GameTests {

	// Each test starts from an empty scene with the static state it reads reset.
	public GameTests()
	{
		Scene.Clear();
		EnemyAI.alert = false;
		EnemyDamage.Killed = 0;
		EnemyDamage.killToComplete = 0;
		EnemyDamage.totalScore = 0;
		EnemyDamage.aimdead = false;
		EnemyDamage.timeaimdead = false;
		sniper_EnemyDamage.Killed = 0;
		sniper_EnemyDamage.totalScore = 0;
		Input.touchCount = 0;
	}

	static void Run(float seconds)
	{
		// Run(0.02f) is exactly one frame; rounding keeps float error in the division from adding
		// or dropping a frame.
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
			Scene.Frame();
	}

	// Runs frames until done holds, at most limit seconds; returns the time it took.
	static float Until(Func<bool> done, float limit)
	{
		float elapsed = 0f;
		// done is checked before each frame, so a condition that already holds costs no frames and
		// returns 0; elapsed grows in 0.02 steps and carries float error, which is why callers
		// compare it with InRange.
		while (!done() && elapsed < limit) {
			Scene.Frame();
			elapsed += Time.deltaTime;
		}
		// Fails the test when the limit ran out before done held.
		Assert.True(done());
		return elapsed;
	}

	static GameObject Place(string name, float x, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 0f, z);
		return go;
	}

	static int Count(string name)
	{
		// Counts only active objects, so an inactive original such as Sound or Bullet is left out
		// and only its live copies count.
		return Scene.objects.Count(go => go.name == name && go.activeSelf);
	}

	static EnemyAI Soldier()
	{
		EnemyAI ai = Place("Soldier", 0f, 0f).AddComponent<EnemyAI>();
		ai.gameObject.AddComponent<NavMeshAgent>();
		ai.soldierAnim = ai.gameObject.AddComponent<Animator>();
		ai.muzzleFlash = Place("Muzzle flash", 0f, 0f).transform;
		ai.muzzleFlash.gameObject.AddComponent<Renderer>();
		return ai;
	}

	// A soldier 5 from its cover; the player stands ahead of the cover and to its side.
	static EnemyAI Shooter(out FPSPlayer player)
	{
		EnemyAI ai = Soldier();
		// The player at (15, 0, 20) lies ahead of the cover at (5, 0, 0) and to its side, at a
		// distance of about 22.4 from the emitter.
		player = Place("Player", 15f, 20f).AddComponent<FPSPlayer>();
		player.gameObject.AddComponent<Collider>();
		ai.target = player.gameObject;
		ai.coverPoint = Place("Cover", 5f, 0f);
		ai.rayCastEmitter = Place("Emitter", 5f, 0f).transform;
		ai.rayCastEmitter.LookAt(player.transform.position);
		ai.aimPoint = ai.rayCastEmitter;
		ai.shootSound = Place("Sound", 0f, 0f);
		ai.bulletInstantiate = Place("Bullet", 0f, 0f);
		// Made inactive so the originals never run and Count sees only the copies each shot
		// creates.
		ai.shootSound.SetActive(false);
		ai.bulletInstantiate.SetActive(false);
		return ai;
	}

	[Fact]
	public void AimMarkerFollowsKills()
	{
		GameObject[] markers = { new GameObject("0"), new GameObject("1"), new GameObject("2") };
		foreach (GameObject marker in markers)
			marker.SetActive(false);
		new GameObject("Aim").AddComponent<Aim_ai>().aim_num = markers;
		EnemyDamage.Killed = 1;
		Run(0.02f);
		Assert.Equal(new[] { false, true, false }, markers.Select(m => m.activeSelf));
		// With three markers a count of 3 changes nothing: the marker turned on for one kill stays
		// on.
		EnemyDamage.Killed = 3;
		Run(0.02f);
		Assert.Equal(new[] { false, true, false }, markers.Select(m => m.activeSelf));
	}

	[Fact]
	public void SoldierPatrolsWaypoints()
	{
		EnemyAI ai = Soldier();
		ai.waypoints = new[] { Place("Waypoint", 0f, 0f), Place("Waypoint", 10f, 0f) };
		Run(0.02f);
		Assert.True(ai.soldierAnim.GetBool("Idle"));
		Assert.InRange(Until(() => ai.currentindex == 1, 4f), 2.9f, 3.1f);
		Run(0.02f);
		Assert.True(ai.soldierAnim.GetBool("Walk"));
		Assert.Equal(3.1f, ai.GetComponent<NavMeshAgent>().speed);
		Until(() => ai.soldierAnim.GetBool("Idle"), 4f);
		Run(0.5f);
		Assert.Equal(10f, ai.transform.position.x, 3);
		Assert.InRange(Until(() => ai.currentindex == 0, 4f), 2.4f, 2.6f);
	}

	[Fact]
	public void SoldierRunsToCoverAndShootsInBursts()
	{
		EnemyAI ai = Shooter(out FPSPlayer player);
		EnemyAI.alert = true;
		Run(0.02f);
		Assert.True(ai.soldierAnim.GetBool("Run"));
		// An alerted soldier runs at 8, against 3.1 when it walks its patrol.
		Assert.Equal(8f, ai.GetComponent<NavMeshAgent>().speed);
		Until(() => ai.shooting, 1f);
		Assert.True(ai.soldierAnim.GetBool("Attack"));
		// The first shot shows up as one Sound copy and one Bullet copy about a second after
		// shooting starts, and it costs the player 5 hit points.
		Assert.InRange(Until(() => Count("Sound") == 1, 2f), 0.98f, 1.04f);
		Assert.Equal(1, Count("Bullet"));
		Assert.Equal(95f, player.hitPoints);
		Run(12 * 0.02f);
		Assert.Equal(1, Count("Sound"));
		Run(0.02f);
		Assert.Equal(2, Count("Bullet"));
		Assert.Equal(90f, player.hitPoints);
		Until(() => ai.reloading, 4f);
		Assert.True(ai.soldierAnim.GetBool("Reload"));
		int shots = Count("Sound");
		// No new sound within 1.9 s of reloading and a new one within a further 0.5 s put the end
		// of the reload pause between those times.
		Run(1.9f);
		Assert.Equal(shots, Count("Sound"));
		Run(0.5f);
		Assert.True(Count("Sound") > shots);
		Run(4f);
		// Four more seconds of fire bring the player to 0; FPSPlayer clamps there rather than
		// going negative.
		Assert.Equal(0f, player.hitPoints);
	}

	[Fact]
	public void AnyColliderInFrontBlocksTheShot()
	{
		EnemyAI ai = Shooter(out FPSPlayer player);
		// The wall stands exactly halfway along the line from the emitter at (5, 0, 0) to the
		// player at (15, 0, 20), so Raycast meets its 0.5 radius first: shots still sound, but
		// none reaches the player.
		Place("Wall", 10f, 10f).AddComponent<Collider>();
		EnemyAI.alert = true;
		Run(3f);
		Assert.True(Count("Sound") > 1);
		Assert.Equal(100f, player.hitPoints);
	}

	[Fact]
	public void EnemyDiesOnceFromDamage()
	{
		EnemyDamage enemy = new GameObject("Enemy").AddComponent<EnemyDamage>();
		enemy.selftime1 = 60f;
		Run(0.02f);
		// score1 sets the points a kill adds: the 10 given here becomes totalScore after the one
		// kill.
		enemy.score1(10);
		enemy.ApplyDamage(60f);
		Assert.Equal(40f, enemy.hitPoints);
		Assert.Equal(0, EnemyDamage.Killed);
		enemy.ApplyDamage(60f);
		Assert.Equal(0f, enemy.hitPoints);
		Assert.Equal(1, EnemyDamage.Killed);
		Assert.Equal(1, EnemyDamage.killToComplete);
		Assert.Equal(10, EnemyDamage.totalScore);
		Assert.True(EnemyDamage.aimdead && enemy.dead);
		// A third hit on a dead enemy leaves Killed at 1, so a death is counted only once.
		enemy.ApplyDamage(60f);
		Assert.Equal(1, EnemyDamage.Killed);
		// Still present 0.08 s after death and gone by 0.12 s, so the object is removed in the
		// fifth or sixth frame.
		Run(0.08f);
		Assert.True(enemy.gameObject);
		Run(0.04f);
		Assert.False(enemy.gameObject);
	}

	[Fact]
	public void EnemyExpires()
	{
		EnemyDamage enemy = new GameObject("Enemy").AddComponent<EnemyDamage>();
		enemy.selftime1 = 1f;
		// With selftime1 = 1, the enemy counts as killed without any damage after about 4 s and
		// sets timeaimdead.
		Assert.InRange(Until(() => EnemyDamage.Killed == 1, 5f), 3.96f, 4.06f);
		Assert.True(EnemyDamage.timeaimdead);
		enemy.ApplyDamage(100f);
		// Damage after that removes the object within about 0.8 s and adds no second kill.
		Assert.InRange(Until(() => !enemy.gameObject, 1f), 0.78f, 0.82f);
		Run(3f);
		Assert.Equal(1, EnemyDamage.Killed);
		// selftime1 is set after AddComponent has run Awake but before Start, which comes on the
		// next frame.
		new GameObject("Enemy").AddComponent<EnemyDamage>().selftime1 = 0.5f;
		Run(5f);
		Assert.Equal(2, EnemyDamage.Killed);
	}

	[Fact]
	public void AimAnimatorTurnsBackAfterAKill()
	{
		Enemy_Ai aim = new GameObject("Aim").AddComponent<Enemy_Ai>();
		aim.aim_anim = aim.gameObject.AddComponent<Animator>();
		// Front is set before the kill so that the test can show the kill clears it while it sets
		// Back.
		aim.aim_anim.SetBool("Front", true);
		EnemyDamage enemy = new GameObject("Enemy").AddComponent<EnemyDamage>();
		enemy.selftime1 = 60f;
		Run(0.02f);
		Assert.False(aim.aim_anim.GetBool("Back"));
		enemy.ApplyDamage(100f);
		Run(0.02f);
		Assert.True(aim.aim_anim.GetBool("Back"));
		Assert.False(aim.aim_anim.GetBool("Front"));
	}

	[Fact]
	public void SniperLeavesRagdollAndOneReplacement()
	{
		sniper_EnemyDamage sniper = Place("Sniper", 1f, 0f).AddComponent<sniper_EnemyDamage>();
		sniper.ragdoll = new GameObject("Ragdoll");
		sniper.ragdoll.SetActive(false);
		sniper.inst_point = Place("Spawn", 10f, 0f).transform;
		sniper.to_instantiate_updte = 1;
		sniper.score1(5);
		Run(0.02f);
		sniper.ApplyDamage(150f);
		Run(0.02f);
		Assert.False(sniper.gameObject);
		Assert.Equal(5f, sniper_EnemyDamage.totalScore);
		// The ragdoll copy appears where the sniper stood, at x = 1, while the original ragdoll
		// stays inactive.
		Assert.Equal(1f, Scene.objects.Single(go => go.name == "Ragdoll" && go.activeSelf).transform.position.x);
		GameObject copy = Scene.objects.Single(go => go.name == "Sniper");
		Assert.Equal(10f, copy.transform.position.x);
		// 60 damage does not kill the copy; 150 does, and that second death leaves a second
		// ragdoll but no new sniper.
		copy.GetComponent<sniper_EnemyDamage>().ApplyDamage(60f);
		Run(0.02f);
		Assert.Equal(1, Count("Sniper"));
		copy.GetComponent<sniper_EnemyDamage>().ApplyDamage(150f);
		Run(0.02f);
		Assert.Equal(0, Count("Sniper"));
		Assert.Equal(2, Count("Ragdoll"));
	}

	[Fact]
	public void EffectRemovesItself()
	{
		GameObject effect = new GameObject("Effect");
		effect.AddComponent<destroyer>();
		Run(1.4f);
		Assert.True(effect);
		// The effect is still present at 1.4 s and gone by 1.54 s.
		Run(0.14f);
		Assert.False(effect);
	}

	[Fact]
	public void TouchManagerKeepsTheTouchCount()
	{
		TouchManagerUgui manager = new GameObject("Touch").AddComponent<TouchManagerUgui>();
		// Instance is already set because AddComponent runs Awake, before any frame.
		Assert.Same(manager, TouchManagerBase.Instance);
		Input.touchCount = 2;
		Run(0.02f);
		Assert.Equal(2, manager.touchCount);
		Input.touchCount = 0;
		Run(0.02f);
		Assert.Equal(0, manager.touchCount);
	}
}
