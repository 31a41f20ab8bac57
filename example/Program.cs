// The host's part: builds the levels that the scenes would hold, reads input and prints the screen.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Kept static so Main can print their state. Each Level call other than the menu replaces
	/// them. They stay null until the first game loads, and Main reads them only while loadedLevel
	/// is not 0.
	/// </summary>
	static GameObject hero, heroHealthBar, bossHealthBar, mainCamera, victory, defeat;
	/// <summary>
	/// Counts steps since the last Level call. At 0.1 s a step, Main's print every 10 frames comes
	/// once per simulated second.
	/// </summary>
	static int frames;

	/// <summary>
	/// A collider is added only when width is above zero, and height is then taken as given. With a
	/// null level the object joins no level and serves only as a template for Instantiate.
	/// </summary>
	public static GameObject Make(List<GameObject> level, string tag, float x = 0, float y = 0, float width = 0, float height = 0)
	{
		GameObject made = new GameObject();
		made.tag = tag;
		made.transform.position = new Vector3(x, y, 0);
		if(width > 0)
		{
			made.AddComponent<Collider2D>().size = new Vector2(width, height);
		}
		level?.Add(made);
		return made;
	}

	/// <summary>
	/// Builds a template left out of every level. Its Rigidbody2D lets it move by velocity in the
	/// engine's step and raise trigger messages, which the engine sends only when one of the two
	/// objects has a body.
	/// </summary>
	static GameObject Projectile(string tag, float yVelocity)
	{
		GameObject projectile = Make(null, tag, 0, 0, .3f, .6f);
		projectile.AddComponent<Rigidbody2D>();
		projectile.AddComponent<ProjectileMovementScript>().yVelocity = yVelocity;
		return projectile;
	}

	// Level 0 is the menu, 1 the normal and 2 the hard game, which differs only in values.
	public static List<GameObject> Level(int index)
	{
		Console.WriteLine("Level " + index + " loads");
		// The level change restarts the printed clock at 0 s.
		frames = 0;
		List<GameObject> level = new List<GameObject>();
		if(index == 0)
		{
			Make(level, "Untagged").AddComponent<MenuScript>();
			return level;
		}
		// Hard changes only two values: 200 instead of 100 health, and 12 instead of 20 seconds
		// between level-ups.
		bool hard = index == 2;
		mainCamera = Make(level, "MainCamera");
		mainCamera.AddComponent<CameraShakeScript>();
		victory = Make(level, "Untagged");
		// Victory and defeat stay inactive until shown, and Main prints them through activeSelf.
		victory.SetActive(false);
		defeat = Make(level, "Untagged");
		defeat.SetActive(false);
		bossHealthBar = Make(level, "Untagged");
		heroHealthBar = Make(level, "Untagged");
		GameObject gameController = Make(level, "GameController");
		WinLoseControll controll = gameController.AddComponent<WinLoseControll>();
		controll.victory = victory;
		controll.defeat = defeat;
		controll.bossHealthBar = bossHealthBar;
		controll.healthBarInitialScale = 4;

		hero = Make(level, "Hero", 0, 2, 1, 1);
		hero.AddComponent<Rigidbody2D>();
		HeroMovementScript movement = hero.AddComponent<HeroMovementScript>();
		movement.initialVelocityX = 2;
		movement.initialVelocityY = 1;
		HeroHealth health = hero.AddComponent<HeroHealth>();
		health.maxHealth = hard ? 200 : 100;
		health.redBeamDamage = 5;
		health.blueBeamDamage = 10;
		health.superCannonBallDamage = 25;
		health.fastCannonBallDamage = 2;
		health.gameController = gameController;
		health.heroHealthBar = heroHealthBar;
		health.healthBarScale = 4;
		health.myCamera = mainCamera;
		HeroFireProjectiles fire = hero.AddComponent<HeroFireProjectiles>();
		fire.coolDownTime = 1;
		// The hero's bullet moves at y velocity -4, down toward the ground at y -5.
		fire.myProjectile = Projectile("WhiteBullet", -4);
		fire.myProjectile.AddComponent<WhiteBulletScript>();
		HeroLevelUp levelUp = hero.AddComponent<HeroLevelUp>();
		levelUp.timeBetweenLevels = hard ? 12 : 20;
		levelUp.levelTwoX = 3;
		levelUp.levelTwoY = 1.5f;
		levelUp.levelThreeX = 4;
		levelUp.levelThreeY = 2;
		levelUp.levelFourX = 5;
		levelUp.levelFourY = 2.5f;

		// Walls left and right, above and below the hero's range, and the ground that stops his bullets.
		Make(level, "Bumper", -8, 0, 1, 12);
		Make(level, "Bumper", 8, 0, 1, 12);
		Make(level, "YBumper", 0, 5, 16, 1);
		Make(level, "YBumper", 0, -1, 16, 1);
		Make(level, "Untagged", 0, -5, 16, 1);
		string[] tags = { "RedBeam", "BlueBeam", "SuperCannonBall", "FastCannonBall" };
		float[] coolDownTimes = { .5f, 1, 3, .2f };
		// Places launchers at x -6, -2, 2 and 6 on y -4. Keys q, w, e and r give RedBeam,
		// BlueBeam, SuperCannonBall and FastCannonBall, each shot moving up at y velocity 10.
		for(int i = 0; i < 4; i++)
		{
			ProjectileLauncherScript launcher = Make(level, "Untagged", -6 + 4 * i, -4).AddComponent<ProjectileLauncherScript>();
			launcher.keyBinding = "qwer"[i];
			launcher.coolDownTime = coolDownTimes[i];
			launcher.myProjectile = Projectile(tags[i], 10);
		}
		return level;
	}

	public static void Main()
	{
		// This must be set before LoadLevel, which calls it.
		Engine.levelLoader = Level;
		Engine.LoadLevel(0);
		string line;
		// When the input ends, frames go on until the menu shows again.
		while((line = Console.ReadLine()) != null || Application.loadedLevel != 0)
		{
			// After the input ends each frame gets an empty line, so there is no click and no
			// button.
			line ??= "";
			string[] words = line.Split(' ');
			Vector2? click = null;
			if(words[0] == "click")
			{
				click = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
			}
			List<string> buttons = new List<string>();
			for(int i = 0; i < 4; i++)
			{
				// Any of q, w, e, r anywhere in the line counts, so "qr" presses Fire1 and Fire4
				// in the same frame.
				if(line.Contains("qwer"[i]))
				{
					buttons.Add("Fire" + (i + 1));
				}
			}
			frames++;
			Engine.Step(.1f, click, buttons.ToArray());
			// The loadedLevel check skips printing on the menu, where these statics are null
			// before the first game.
			if(frames % 10 == 0 && Application.loadedLevel != 0)
			{
				Vector3 at = hero.transform.position, view = mainCamera.transform.position;
				Console.WriteLine($"{frames / 10}s hero ({at.x:0.00}, {at.y:0.00}) hero bar {heroHealthBar.transform.localScale.x:0.00}"
					+ $" boss bar {bossHealthBar.transform.localScale.x:0.00} camera ({view.x:0.00}, {view.y:0.00})"
					+ (victory.activeSelf ? " Victory" : "") + (defeat.activeSelf ? " Defeat" : ""));
			}
		}
	}
}
