/*
 * Runs the game's scripts on the stub engine. Each test puts objects into its level list, loads it
 * as level 3 and steps frames, then asserts on positions, velocities, bar scales, active flags and
 * which objects are left in Engine.objects. Engine and Application keep static fields, so Begin's
 * LoadLevel is what replaces the object list and clears the touching pairs from an earlier test.
 * Objects made with a null level are templates that enter the frame loop only through Instantiate.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test builds its objects as level 3 and steps them, a quarter of a second a frame.
public class GameTests
{
	/// <summary>
	/// LoadLevel copies this list, so objects that are instantiated or destroyed change
	/// Engine.objects and not this list, which is what level.Except(Engine.objects) relies on.
	/// </summary>
	List<GameObject> level = new List<GameObject>();

	/// <summary>
	/// Size sets both sides, and 0 gives no collider. Every object here sits at x 0.
	/// </summary>
	GameObject Make(string tag, float size = 0, float y = 0)
	{
		return Program.Make(level, tag, 0, y, size, size);
	}

	void Begin()
	{
		// Any other index yields no objects, so after a test loads the menu or a mode nothing more
		// runs.
		Engine.levelLoader = index => index == 3 ? level : new List<GameObject>();
		Engine.LoadLevel(3);
	}

	static void Run(float seconds, Vector2? click = null, params string[] buttons)
	{
		// 0.25 is exact in binary, so Run(.75f) runs exactly three frames and Run(3) twelve.
		for(float time = 0; time < seconds; time += .25f)
		{
			Engine.Step(.25f, click, buttons);
		}
	}

	WinLoseControll Controller()
	{
		// Victory and defeat start inactive so the assertions can see one of them being turned on.
		WinLoseControll controll = Make("GameController").AddComponent<WinLoseControll>();
		controll.victory = Make("Victory");
		controll.victory.SetActive(false);
		controll.defeat = Make("Defeat");
		controll.defeat.SetActive(false);
		controll.bossHealthBar = Make("BossHealthBar");
		controll.healthBarInitialScale = 2;
		return controll;
	}

	HeroHealth Hero()
	{
		// The collider and body make overlaps with projectiles raise triggers. A cool-down of 99 s
		// is longer than any test runs.
		GameObject hero = Make("Hero", 1);
		hero.AddComponent<Rigidbody2D>();
		hero.AddComponent<HeroFireProjectiles>().coolDownTime = 99;
		HeroHealth health = hero.AddComponent<HeroHealth>();
		health.maxHealth = 100;
		health.redBeamDamage = 10;
		health.blueBeamDamage = 20;
		health.superCannonBallDamage = 40;
		health.fastCannonBallDamage = 30;
		health.healthBarScale = 2;
		health.heroHealthBar = Make("HeroHealthBar");
		health.myCamera = Make("MainCamera");
		health.myCamera.AddComponent<CameraShakeScript>();
		health.gameController = Controller().gameObject;
		return health;
	}

	[Fact]
	public void MenuButtonsLoadNormalAndHardMode()
	{
		Make("Menu").AddComponent<MenuScript>();
		Begin();
		// A click at (400, 475) leaves level 3 loaded, (150, 475) loads 1 and (580, 475) loads 2.
		// Begin is needed again because loading level 1 left no objects.
		Run(.25f, new Vector2(400, 475));
		Assert.Equal(3, Application.loadedLevel);
		Run(.25f, new Vector2(150, 475));
		Assert.Equal(1, Application.loadedLevel);
		Begin();
		Run(.25f, new Vector2(580, 475));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LauncherFiresOnItsOwnButtonOncePerCoolDownAndTheShotFlies()
	{
		GameObject beam = Program.Make(null, "BlueBeam");
		beam.AddComponent<Rigidbody2D>();
		ProjectileMovementScript movement = beam.AddComponent<ProjectileMovementScript>();
		movement.xVelocity = 1;
		movement.yVelocity = 2;
		ProjectileLauncherScript launcher = Program.Make(level, "Untagged", 2, -3).AddComponent<ProjectileLauncherScript>();
		launcher.keyBinding = 'w';
		launcher.coolDownTime = 1;
		launcher.myProjectile = beam;
		Begin();
		// Key 'w' pairs with Fire2, as in Program's q-to-Fire1 order, so Fire1 adds nothing.
		Run(.25f, null, "Fire1");
		Assert.Single(Engine.objects);
		Run(.25f, null, "Fire2");
		// In the frame of the press the copy stands at the launcher's position.
		Assert.Equal(new Vector3(2, -3, 0), Engine.objects[1].transform.position);
		Run(.75f, null, "Fire2");
		Run(.25f);
		Assert.Equal(2, Engine.objects.Count);
		// Four frames after the shot its position is (2, -3) plus velocity (1, 2) times 1 s, which
		// is (3, -1). Holding Fire2 inside the 1 s cool-down made no second copy.
		Assert.Equal(new Vector3(3, -1, 0), Engine.objects[1].transform.position);
	}

	[Fact]
	public void BumperFlipsOnlyXAndYBumperOnlyY()
	{
		GameObject hero = Make("Hero", 1);
		Rigidbody2D body = hero.AddComponent<Rigidbody2D>();
		HeroMovementScript movement = hero.AddComponent<HeroMovementScript>();
		movement.initialVelocityX = 1;
		movement.initialVelocityY = 2;
		Make("Bumper", 1);
		GameObject yBumper = Make("YBumper", 1, 9);
		Begin();
		Run(.25f);
		Assert.Equal(new Vector2(-1, 2), body.velocity);
		yBumper.transform.position = hero.transform.position;
		// X stays -1 because the hero still overlaps the bumper, and the engine sends enter only
		// for pairs that were not overlapping the frame before.
		Run(.25f);
		Assert.Equal(new Vector2(-1, -2), body.velocity);
	}

	[Fact]
	public void LevelUpsKeepTheHerosDirectionAndStopAtLevelFour()
	{
		GameObject hero = Make("Hero");
		Rigidbody2D body = hero.AddComponent<Rigidbody2D>();
		HeroMovementScript movement = hero.AddComponent<HeroMovementScript>();
		movement.initialVelocityX = 1;
		movement.initialVelocityY = -1;
		HeroLevelUp levelUp = hero.AddComponent<HeroLevelUp>();
		levelUp.timeBetweenLevels = 1;
		levelUp.levelTwoX = 2;
		levelUp.levelTwoY = 3;
		levelUp.levelThreeX = 4;
		levelUp.levelThreeY = 5;
		levelUp.levelFourX = 6;
		levelUp.levelFourY = 7;
		Begin();
		// Three frames are 0.75 s, short of the 1 s level time.
		Run(.75f);
		Assert.Equal(new Vector2(1, -1), body.velocity);
		Run(.25f);
		Assert.Equal(new Vector2(2, -3), body.velocity);
		// Twelve more frames would pass further levels, yet the velocity stays at level four, with
		// the signs of the initial velocity kept.
		Run(3);
		Assert.Equal(new Vector2(6, -7), body.velocity);
	}

	[Fact]
	public void HerosBulletPassesHeroAndYBumperOnly()
	{
		GameObject bullet = Program.Make(null, "WhiteBullet", 0, 0, .2f, .2f);
		bullet.AddComponent<Rigidbody2D>();
		bullet.AddComponent<WhiteBulletScript>();
		HeroFireProjectiles fire = Make("Hero", 1).AddComponent<HeroFireProjectiles>();
		fire.coolDownTime = 1;
		fire.myProjectile = bullet;
		Make("YBumper", 1);
		GameObject ground = Make("Ground", 1, 9);
		Begin();
		Run(.75f);
		// Hero, YBumper and ground, so no shot yet. The hero has no body, so its overlap with
		// YBumper raises no trigger.
		Assert.Equal(3, Engine.objects.Count);
		Run(.5f);
		GameObject shot = Engine.objects.Last();
		Assert.Equal("WhiteBullet", shot.tag);
		Assert.Equal(new Vector3(0, -.5f, 0), shot.transform.position);
		// Any tag other than Hero or YBumper is expected to remove the bullet, here "Ground".
		ground.transform.position = shot.transform.position;
		Run(.25f);
		Assert.DoesNotContain(shot, Engine.objects);
	}

	[Fact]
	public void EachHitTakesItsDamageAndShakesTheCameraUntilVictory()
	{
		HeroHealth health = Hero();
		Transform camera = health.myCamera.transform;
		GameObject red = Make("RedBeam", 1), super = Make("SuperCannonBall", 1);
		GameObject blue = Make("BlueBeam", 1, 9), fast = Make("FastCannonBall", 1, 9);
		HeroFireProjectiles fire = health.gameObject.GetComponent<HeroFireProjectiles>();
		Begin();
		Run(.5f);
		Assert.Equal(new[] { red, super }, level.Except(Engine.objects));
		// Red 10 plus super 40 takes 50 of 100 health, so the bar of scale 2 shows 2 × 50 / 100 =
		// 1.
		Assert.Equal(1, health.heroHealthBar.transform.localScale.x);
		Assert.True(fire.enabled);
		Assert.NotEqual(new Vector3(), camera.position);
		Assert.InRange(camera.position.x, -.1f, .1f);
		Assert.InRange(camera.position.y, -.1f, .1f);
		Run(.25f);
		// One frame later the shake is over and the camera is back at the origin.
		Assert.Equal(new Vector3(), camera.position);
		blue.transform.position = fast.transform.position = new Vector3();
		Run(.5f);
		Assert.Equal(new[] { red, super, blue, fast }, level.Except(Engine.objects));
		// Blue 20 plus fast 30 takes the remaining 50, leaving the bar at 0.
		Assert.Equal(0, health.heroHealthBar.transform.localScale.x);
		Assert.True(health.gameController.GetComponent<WinLoseControll>().victory.activeSelf);
		Assert.False(fire.enabled);
	}

	[Fact]
	public void ClockRunningOutIsDefeatThenTheMenuLoads()
	{
		WinLoseControll controll = Controller();
		controll.totalGameTime = 1;
		controll.timeLingerAfterLevel = 1;
		Begin();
		Run(.5f);
		// Halfway through totalGameTime 1, the bar stands at half of healthBarInitialScale 2.
		Assert.Equal(1, controll.bossHealthBar.transform.localScale.x);
		Run(.5f);
		Assert.True(controll.defeat.activeSelf);
		// A later Victory call leaves the result already decided as defeat.
		controll.Victory();
		Assert.False(controll.victory.activeSelf);
		Run(.5f);
		// The menu loads between 1.5 s and 1.75 s after Begin, that is, after the linger time
		// following the 1 s defeat.
		Assert.Equal(3, Application.loadedLevel);
		Run(.25f);
		Assert.Equal(0, Application.loadedLevel);
	}
}
