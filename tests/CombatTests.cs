using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GamePlayScene;

public class CombatTests : Fixture {
	/// <summary>
	/// Gives the scripts a tagged template object. Copies made from it keep the tag, which lets the
	/// tests count them with FindGameObjectsWithTag.
	/// </summary>
	static GameObject Prefab (string tag) {
		GameObject go = Make (tag, null, false);
		go.tag = tag;
		return go;
	}

	[Fact]
	public void MinigunSpinsFiresShellsAndHitsTheEnemyOnlyWhileHeld () {
		SoundManager sound = Sound ();
		var hits = new List<GameObject> ();
		MiniGun_FireScript_Handler.GunBulletsFired += e => hits.Add (e);
		GameObject enemy = Body ("Enemy", new Vector3 (0, 0, 3));
		MiniGun_FireScript_Handler gun = Script<MiniGun_FireScript_Handler> (g => {
			g.miniGun_FrontSideRotator.transform.position = new Vector3 (0, 0, 5);
			Add<MeshRenderer> ("barrel", g.miniGun_FrontSideRotator.transform);
			g.bulletTracer.AddComponent<ParticleSystem> ();
			g.emptyshells = Prefab ("Shell");
			g.emptyshells.AddComponent<Rigidbody> ();
			g.emptyshells.AddComponent<ShellRemover_Handler> ();
			g.barrelRotationSpeed = 360;
		});
		ParticleSystem tracer = gun.bulletTracer.GetComponent<ParticleSystem> ();
		// A short first run lets the scripts start. hits.Clear then drops anything reported during
		// that run, so the counts below cover only the hold and the release.
		Engine.Run (0.01f);
		hits.Clear ();
		gun.fireButton_State (true);
		Engine.Run (0.35f);
		// Three shells come out during the 0.35 s hold, each moving at a speed of at least 40.
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("Shell").Length);
		Assert.All (GameObject.FindGameObjectsWithTag ("Shell"), s => Assert.True (s.GetComponent<Rigidbody> ().velocity.magnitude >= 40));
		Assert.True (tracer.emission.enabled && sound.miniGunFireSound.isPlaying);
		Assert.True (gun.miniGun_FrontSideRotator.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled);
		Assert.NotEqual (Quaternion.identity.w, gun.miniGun_FrontSideRotator.transform.rotation.w);
		// The 126 degrees about z come from 0.35 s at a barrelRotationSpeed of 360 degrees per
		// second, written as 35 steps of 3.6 degrees.
		Assert.Equal (Quaternion.Euler (0, 0, 35 * 3.6f).z, gun.miniGun_FrontSideRotator.transform.rotation.z, 4);
		Assert.Equal (34, hits.Count (e => e == enemy));
		gun.fireButton_State (false);
		Engine.Run (0.6f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Shell"));
		Assert.False (tracer.emission.enabled || sound.miniGunFireSound.isPlaying);
		Assert.False (gun.miniGun_FrontSideRotator.transform.GetChild (0).GetComponent<MeshRenderer> ().enabled);
		Assert.Equal (35, hits.Count);
	}

	[Fact]
	public void RocketRisesFliesToTheNearestEnemyAndItsAreaTakes200 () {
		Sound ();
		var said = new List<string> ();
		LauncherMechanics_Handler.SetRocketButton += on => said.Add (Time.time + " button " + on);
		HomingMissile_Launcher.RocketFired += (e, r) => said.Add ("fired at " + e.name);
		Body ("Launcher", Vector3.zero).GetComponent<Collider> ().enabled = false;
		// Measured from the origin, nearest is 10 away, near 20, first 30 and far 40. Once first
		// and nearest are destroyed, near is the closest enemy left.
		GameObject first = Body ("Enemy", new Vector3 (0, 0, 30));
		GameObject far = Body ("Enemy", new Vector3 (0, 0, 40));
		GameObject near = Body ("Enemy", new Vector3 (0, 0, 20));
		near.name = "near";
		GameObject nearest = Body ("Enemy", new Vector3 (10, 0, 0));
		near.AddComponent<CharacterDamage> ();
		Trigger (Make ("area", near.transform), 0.1f).transform.position = near.transform.position;
		near.transform.GetChild (0).gameObject.AddComponent<RocketDamage_AreaHandler> ().isEnemy = true;
		GameObject explosion = Prefab ("Explosion");
		LauncherMechanics_Handler launcher = Script<LauncherMechanics_Handler> (l => {
			l.rocket = Prefab ("Rocket");
			l.rocket.AddComponent<Collider> ();
			l.rocket.AddComponent<MeshRenderer> ();
			l.rocket.AddComponent<HomingMissile_Launcher> ().explosion = explosion;
		});
		launcher.rocketLauncher_Clicked ();
		// No rocket exists within the first 0.99 s. The two closer enemies are destroyed at 1.01
		// s, before the rocket is looked up at 1.5 s.
		Engine.Run (0.99f);
		Assert.Null (GameObject.FindWithTag ("Rocket"));
		Engine.Run (0.02f);
		Object.Destroy (first);
		Object.Destroy (nearest);
		Engine.Run (0.49f);
		GameObject rocket = GameObject.FindWithTag ("Rocket");
		// By 1.5 s the rocket is between 9.9 and 12 along z, and near is its target.
		Assert.InRange (rocket.transform.position.z, 9.9f, 12);
		Assert.Same (near, rocket.GetComponent<HomingMissile_Launcher> ().closestTarget);
		Engine.Run (1);
		// The button is disabled at time 0, when the launcher is clicked, and only one firing is
		// reported, at near.
		Assert.Equal (new [] { "0 button False", "fired at near" }, said);
		Assert.NotNull (GameObject.FindWithTag ("Explosion"));
		// The hit turns near off, leaves it at 0 hit points and hides the rocket's renderer. A
		// second later the rocket is destroyed while far is still on.
		Assert.False (On (near) || rocket.GetComponent<MeshRenderer> ().enabled);
		Assert.Equal (0, near.GetComponent<CharacterDamage> ().hitPoints);
		Engine.Run (1);
		Assert.True (rocket == null && On (far));
		Engine.Run (7);
		// The runs add up to 10.5 s, and the last report is the button coming back at time 10.
		Assert.Equal ("10 button True", said.Last ());
	}

	[Fact]
	public void MeleeEnemyIsAlertedAttacksAndDiesAfterItsHits () {
		var said = new List<string> ();
		EnemyManager.OnTargetAttacked_ += a => said.Add ("attacked " + a);
		EnemyManager.SharkKilled += () => said.Add ("shark");
		GameConstants.PlayLevel = true;
		Engine.LoadScene ("GamePlay");
		EnemyAI ai = enemy;
		ai.isSeaAnimalAttack = true;
		Engine.Run (2.2f);
		Assert.Equal (Vector3.zero, ai.transform.position);
		Transform player = GamePlayScene.player.transform;
		player.position = new Vector3 (0, 0, -6);
		Engine.Run (0.02f);
		// With the player 6 units away, the enemy turns alert and its spline mover runs at
		// runSpeed.
		Assert.Equal (EnemyAI.State.alert, ai.state);
		Assert.Equal (ai.runSpeed, ai.GetComponent<SWS.splineMove> ().speed);
		player.position = new Vector3 (0, 0, -1);
		Engine.Run (1.02f);
		// At 1 unit the enemy attacks within about a second and sends a single report of 10.
		// Moving the player back to 5 units returns it to alert.
		Assert.Equal (EnemyAI.State.attack, ai.state);
		Assert.Equal (new [] { "attacked 10" }, said);
		player.position = new Vector3 (0, 0, -5);
		Engine.Run (0.02f);
		Assert.Equal (EnemyAI.State.alert, ai.state);
		// The enemy dies after two fist contacts, each lasting one 0.02 s run and followed by a
		// 1.02 s pause.
		for (int i = 0; i < 2; i++) {
			fist.transform.position = ai.transform.position;
			Engine.Run (0.02f);
			fist.transform.position = new Vector3 (5, 0, 0);
			Engine.Run (1.02f);
		}
		Assert.Equal (EnemyAI.State.death, ai.state);
		Assert.True (ai.GetComponent<Animation> ().IsPlaying ("death") && SoundManager.instance.death.isPlaying);
		// Death is final: asking for alert afterwards leaves the state at death, and the shark
		// report comes once.
		ai.ChangeState (EnemyAI.State.alert);
		Assert.Equal (EnemyAI.State.death, ai.state);
		Assert.Equal (new [] { "attacked 10", "shark" }, said);
	}

	[Fact]
	public void OneHitShortOfTheCountLeavesTheEnemyAlive () {
		GameConstants.PlayLevel = true;
		Engine.LoadScene ("GamePlay");
		// A single fist contact leaves the enemy idle and playing its hit animation.
		fist.transform.position = enemy.transform.position;
		Engine.Run (0.5f);
		Assert.Equal (EnemyAI.State.idle, enemy.state);
		Assert.True (enemy.GetComponent<Animation> ().IsPlaying ("hit"));
	}

	[Theory]
	[InlineData (4, true)]
	[InlineData (5, false)]
	public void TrafficCarWaitsForThePlayerAndHonksExceptOnLevel5 (int level, bool horn) {
		GameConstants.currentLevel = level;
		SoundManager sound = Sound ();
		TrafficController traffic = Script<TrafficController> (t => {
			t.wheelAnims = new [] { Add<Animation> ("wheel") };
			t.car.waypoints = new [] { Make ("far").transform };
			t.car.waypoints [0].position = new Vector3 (100, 0, 0);
			Trigger (t.gameObject, 2);
		});
		traffic.car.StartMove ();
		GameObject player = Body ("Player", new Vector3 (0, 0, 10));
		Engine.Run (0.1f);
		// Moving the player from z 10 to the origin stops the car, so its x holds over the next
		// 0.5 s and the wheels stop. The horn sounds on level 4 but not on level 5, and moving the
		// player back restarts the car.
		player.transform.position = Vector3.zero;
		Engine.Run (0.02f);
		float x = traffic.car.transform.position.x;
		Engine.Run (0.5f);
		Assert.Equal (x, traffic.car.transform.position.x);
		Assert.Equal (horn, sound.TrafficHorn.isPlaying);
		Assert.False (traffic.wheelAnims [0].IsPlaying (""));
		player.transform.position = new Vector3 (0, 0, 10);
		Engine.Run (0.1f);
		Assert.True (traffic.car.transform.position.x > x && traffic.wheelAnims [0].IsPlaying (""));
	}

	[Theory]
	[InlineData (9, false)]
	[InlineData (8, true)]
	public void TrafficGoesOffAfterFiveSecondsOnLevel9 (int level, bool left) {
		// On level 9 the car is on at 4.9 s and off by 5.1 s. On level 8 it stays on.
		GameConstants.currentLevel = level;
		TrafficHandler traffic = Script<TrafficHandler> (t => t.trafficCars = new [] { Make ("car") });
		Engine.Run (4.9f);
		Assert.True (On (traffic.trafficCars [0]));
		Engine.Run (0.2f);
		Assert.Equal (left, On (traffic.trafficCars [0]));
	}
}
