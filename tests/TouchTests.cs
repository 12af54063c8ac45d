/*
 * Tests the touch-driven object components, one behaviour per test, plus a few arena fights.
 * Objects are built under ROOT by Under, which gives them a tappable box collider only when size
 * is above zero. Taps go through TapWorld, where world (x, y) is screen (384 + x, 512 + y). Drags
 * and holds go through Input.SetTouches followed by frames, and an empty SetTouches call releases
 * them. Messages are checked through the console lines "ROOT catched message: ..." that Logged
 * captures.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class TouchTests
{
	/// <summary>
	/// Sets the world position before parenting and uses the size for both collider sides. Size 0
	/// gives an object that taps cannot hit.
	/// </summary>
	static GameObject Under(Transform parent, string name, Vector3 pos, float size)
	{
		GameObject obj = new GameObject(name);
		obj.transform.position = pos;
		obj.transform.parent = parent;
		if (size > 0)
			obj.AddComponent<BoxCollider>().size = new Vector3(size, size, 1);
		return obj;
	}

	// Materials come only from Resources: load one from a folder of this test's own.
	static Material TestMaterial()
	{
		// An empty .mat file is enough to load a material. Resources is pointed back at the game's
		// folder right after.
		string saved = TestWorld.OwnResources("fade.mat", "");
		Material material = Resources.Load("fade") as Material;
		Engine.ResourcesPath = saved;
		return material;
	}

	[Fact]
	public void TappedButtonSendsItsMessageUpToRootWhichBroadcastsItDown()
	{
		TestWorld.Reset();
		Under(ObjBase.ROOT.transform, "button", new Vector3(100, 200, 0), 100).AddComponent<ObjectButtonSimple>().onTapMessage = "BUTTON-TEST";
		GameObject receiver = Under(ObjBase.ROOT.transform, "receiver", new Vector3(-200, 0, 0), 0);
		receiver.AddComponent<ObjectOscillator>().messageToStart = "BUTTON-TEST";
		TestWorld.Frames(2);

		// The button at (100, 200) with size 100 spans x 50..150 and y 150..250. (-50, 0) misses
		// it, so the receiver stays at -200, while (120, 180) hits it.
		TestWorld.TapWorld(-50, 0);
		TestWorld.Frames(3);
		Assert.Equal(-200f, receiver.transform.position.x);

		TestWorld.TapWorld(120, 180);
		TestWorld.Frames(3);
		Assert.NotEqual(-200f, receiver.transform.position.x);
	}

	[Fact]
	public void TapWithinReachOfAWalkingEnemyKillsItAndGameCountsTheKill()
	{
		TestWorld.Reset();
		GAME game = TestWorld.Arena(1);
		// Waits at most 1800 frames for the arena's first enemy to appear.
		for (int i = 0; i < 1800 && game.GetEnemiesList().Count == 0; i++)
			TestWorld.Frames(1);
		GameObject enemy = (GameObject)game.GetEnemiesList()[0];
		TestWorld.Frames(40);
		Vector3 walked = enemy.transform.position;
		TestWorld.Frames(5);
		Assert.NotEqual(walked, enemy.transform.position);

		Vector3 p = enemy.transform.position;
		// Taps 20 units off the enemy on each axis, close enough for the tap to kill it.
		TestWorld.TapWorld(p.x + 20, p.y - 20);
		TestWorld.Frames(2);
		Assert.True(enemy == null, "the enemy is gone");
		Assert.Equal("1", GameObject.FindGameObjectWithTag("KILL-COUNT").GetComponent<ObjectText>().getText());
	}

	[Fact]
	public void DragSimpleFollowsADragAndGoesBackOnRelease()
	{
		TestWorld.Reset();
		GameObject obj = Under(ObjBase.ROOT.transform, "drag", new Vector3(0, 0, 0), 100);
		ObjectDragSimple drag = obj.AddComponent<ObjectDragSimple>();
		drag.backOnrelease = true;
		drag.moveRange = new Rect(-300, -300, 600, 600);
		drag.onBackMessage = "DRAG-BACK";
		TestWorld.Frames(1);

		for (int i = 0; i <= 4; i++)
		{
			// The touch moves 20 and 30 screen pixels per frame. After i = 4 it is at offset (80,
			// 120), and the object follows to world (80, 120).
			Input.SetTouches(new Vector2(384 + 20 * i, 512 + 30 * i));
			TestWorld.Frames(1);
		}
		Assert.Equal(new Vector3(80, 120, 0), obj.transform.position);

		Input.SetTouches();
		// No touches means release. Within 30 frames the object is back at its start and ROOT has
		// logged DRAG-BACK exactly once.
		string log = TestWorld.Logged(() => TestWorld.Frames(30));
		Assert.Equal(new Vector3(0, 0, 0), obj.transform.position);
		Assert.Single(System.Array.FindAll(log.Split('\n'), line => line.StartsWith("ROOT catched message: DRAG-BACK")));
	}

	[Fact]
	public void ShakerGroupChildrenSwingAndComeToRest()
	{
		TestWorld.Reset();
		GameObject group = Under(ObjBase.ROOT.transform, "group", new Vector3(0, 0, 0), 200);
		Transform[] children = { Under(group.transform, "a", new Vector3(-50, 0, 0), 0).transform, Under(group.transform, "b", new Vector3(50, 0, 0), 0).transform };
		group.AddComponent<ObjectShakerGroup>();
		TestWorld.Frames(1);

		TestWorld.TapWorld(0, 0);
		TestWorld.Frames(3);
		// Within three frames of the tap each child's rotation z is above 0.01 in size. After 70
		// more frames it is exactly 0.
		foreach (Transform child in children)
			Assert.True(Mathf.Abs(child.localRotation.z) > 0.01f, child.name + " swings");

		TestWorld.Frames(70);
		foreach (Transform child in children)
			Assert.Equal(0f, child.localRotation.z);
	}

	[Fact]
	public void AnimatorFadeFadesOnTap()
	{
		TestWorld.Reset();
		GameObject obj = Under(ObjBase.ROOT.transform, "fade", new Vector3(0, 0, 0), 100);
		obj.AddComponent<MeshRenderer>().material = TestMaterial();
		obj.AddComponent<ObjectAnimatorFade>();
		// Five frames after start the alpha is expected to be 0. Ten frames after the tap it is
		// between 0.2 and 0.8, and after 30 more it is 1.
		TestWorld.Frames(5);
		Assert.Equal(0f, obj.renderer.material.color.a);

		TestWorld.TapWorld(10, 10);
		TestWorld.Frames(10);
		float a = obj.renderer.material.color.a;
		Assert.True(a > 0.2f && a < 0.8f, "half way: " + a);

		TestWorld.Frames(30);
		Assert.Equal(1f, obj.renderer.material.color.a);
	}

	[Fact]
	public void MessageSenderSendsEachMessageOfItsSetOnceThenTurnsItsColliderOff()
	{
		TestWorld.Reset();
		// as a scene file holds it: the set is there before Awake
		GameObject obj = Under(ObjBase.ROOT.transform, "sender", new Vector3(0, 0, 0), 100);
		obj.SetActive(false);
		obj.AddComponent<ObjectMessageSender>().onTapMessageSet = new[] { "STEP-1", "STEP-2", "STEP-3" };
		obj.SetActive(true);
		TestWorld.Frames(1);
		string log = TestWorld.Logged(() =>
		{
			// Five taps against a set of three messages: each message is logged once, in order,
			// and the extra taps send nothing once the collider is off.
			for (int i = 0; i < 5; i++)
				TestWorld.TapWorld(0, 0);
		});
		string[] sent = System.Array.FindAll(log.Split('\n'), line => line.StartsWith("ROOT catched message: STEP-"));
		Assert.Equal(new[] { "ROOT catched message: STEP-1", "ROOT catched message: STEP-2", "ROOT catched message: STEP-3" }, System.Array.ConvertAll(sent, line => line.Trim()));
		Assert.False(obj.collider.enabled);
	}

	[Fact]
	public void SlidersSwitchedOnTapTurnAtBothEndsAndKeepOneSlide()
	{
		TestWorld.Reset();
		ObjectSlider slider = Under(ObjBase.ROOT.transform, "slider", new Vector3(-200, 0, 0), 100).AddComponent<ObjectSlider>();
		slider.slideName = "Fighters/ZOMBIE-MAN";
		slider.slideCount = 2;
		slider.switchOnTap = true;
		ObjectSliderSprite sprite = Under(ObjBase.ROOT.transform, "dots", new Vector3(200, 0, 0), 100).AddComponent<ObjectSliderSprite>();
		sprite.slideName = "dot-";
		sprite.slideCount = 3;
		sprite.switchOnTap = true;
		TestWorld.Frames(1);

		string[] slides = new string[5], dots = new string[5];
		for (int i = 0; i < 5; i++)
		{
			TestWorld.TapWorld(-200, 0);
			TestWorld.TapWorld(200, 0);
			// Null when the slider does not hold exactly one child slide.
			slides[i] = slider.transform.childCount == 1 ? slider.transform.GetChild(0).name : null;
			dots[i] = sprite.transform.GetChild(0).GetComponent<SpriteTextureMap2D>().getPictureName();
		}
		Assert.Equal(new[] { "ZOMBIE-MAN2(Clone)", "ZOMBIE-MAN1(Clone)", "ZOMBIE-MAN2(Clone)", "ZOMBIE-MAN1(Clone)", "ZOMBIE-MAN2(Clone)" }, slides);
		// Tap by tap, two slides give 2,1,2,1,2 and three dots give 2,3,2,1,2: the index turns
		// back at each end instead of wrapping.
		Assert.Equal(new[] { "dot-2", "dot-3", "dot-2", "dot-1", "dot-2" }, dots);
		// The dots reuse one sprite child, so only a single SpriteTextureMap2D exists.
		Assert.Single(Object.FindObjectsOfType(typeof(SpriteTextureMap2D)));
	}

	[Fact]
	public void DropIsThrownAgainstTheDragOnReleaseAndAgainTheSameAfterItsReset()
	{
		TestWorld.Reset();
		GameObject ball = Under(ObjBase.ROOT.transform, "ball", new Vector3(0, 0, 0), 200);
		ball.AddComponent<ObjectDrop>();
		// the resting ball stops itself on its second frame
		TestWorld.Frames(3);

		// the second throw falls as the first: the reset after the first fall gives gravity back
		float[] throws = new float[2], falls = new float[2];
		for (int n = 0; n < 2; n++)
		{
			for (int i = 0; i <= 4; i++)
			{
				// A drag 80 units up the screen (20 per frame). On release the ball is thrown
				// downward, below -1000, with no sideways speed.
				Input.SetTouches(new Vector2(384, 512 + 20 * i));
				TestWorld.Frames(1);
			}
			Input.SetTouches();
			TestWorld.Frames(1);
			Assert.Equal(0f, ball.rigidbody.velocity.x, 3);
			throws[n] = ball.rigidbody.velocity.y;
			TestWorld.Frames(10);
			falls[n] = ball.rigidbody.velocity.y;
			TestWorld.Frames(50);
			// Fifty frames after each throw the ball is back at the origin, so the second throw
			// starts from the same state.
			Assert.Equal(Vector3.zero, ball.transform.position);
		}
		Assert.True(throws[0] < -1000f, "thrown down: " + throws[0]);
		Assert.InRange(throws[1], throws[0] - 5f, throws[0] + 5f);
		Assert.InRange(falls[1], falls[0] - 1f, falls[0] + 1f);
	}

	[Fact]
	public void ExplosionLeavesItsCrashSpriteDrawnWithItsTexturesMaterial()
	{
		TestWorld.Reset();
		// The material names art/blast as its texture. Resources stays on the test folder until
		// after the tap, so the crash sprite is built from it too.
		string saved = TestWorld.OwnResources("art/blast.png", "", "blast.mat", "texture=art/blast\n");
		GameObject barrel = Under(ObjBase.ROOT.transform, "barrel", new Vector3(0, 0, 0), 100);
		barrel.AddComponent<MeshRenderer>().material = Resources.Load("blast") as Material;
		ObjectExplosion2D explosion = barrel.AddComponent<ObjectExplosion2D>();
		explosion.crashSpriteName = "crack";
		explosion.pieceNumber = 0;
		TestWorld.Frames(1);
		TestWorld.TapWorld(0, 0);
		Engine.ResourcesPath = saved;

		GameObject crack = GameObject.Find("crack");
		// The crack is left under ROOT rather than under the barrel.
		Assert.Same(ObjBase.ROOT.transform, crack.transform.parent);
		Assert.Equal("blast", crack.renderer.sharedMaterial.mainTexture.name);
	}

	[Fact]
	public void CompensatorKeepsItsChildsTurnBounded()
	{
		TestWorld.Reset();
		GameObject wheel = Under(ObjBase.ROOT.transform, "wheel", new Vector3(0, 0, 0), 0);
		wheel.transform.rotation = Quaternion.AngleAxis(60, Vector3.forward);
		GameObject seat = Under(wheel.transform, "seat", new Vector3(100, 0, 0), 0);
		seat.AddComponent<ObjectCompensator>();
		// Over 1200 frames under a wheel turned 60 degrees, the seat's local rotation must stay a
		// unit quaternion to three decimals.
		TestWorld.Frames(1200);
		Quaternion q = seat.transform.localRotation;
		Assert.Equal(1f, Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w), 3);
	}

	[Fact]
	public void AnimatorPlaysOnATapPausesOnATapWhilePlayingAndKeepsItsSpeedAndSoundsOverResets()
	{
		TestWorld.Reset();
		// as a scene file holds it: the clip, rate and sounds are there before Awake
		GameObject obj = Under(ObjBase.ROOT.transform, "zombie", new Vector3(0, 0, 0), 100);
		obj.SetActive(false);
		Animation anim = obj.AddComponent<Animation>();
		anim.clipNames = new[] { "walk" };
		anim.clipLengths = new[] { 2f };
		ObjectAnimator animator = obj.AddComponent<ObjectAnimator>();
		animator.speedRate = 2f;
		animator.onClickPause = 1f;
		animator.audioAcionList = new[] { TestWorld.Clip("moan", 0.1f) };
		animator.audioAction = TestWorld.Clip("groan", 0.1f);
		obj.SetActive(true);
		// its sound plays on awake, and a tap waits for it to end
		TestWorld.Frames(5);

		TestWorld.TapWorld(0, 0);
		Assert.True(anim.isPlaying, "a tap plays the clip");
		TestWorld.TapWorld(0, 0);
		Assert.False(anim.isPlaying, "a tap while it plays pauses it");

		// Two Resets in a row: the clip speed stays at speedRate 2, and the sound list grows from
		// one clip to two, not three.
		animator.Reset();
		animator.Reset();
		Assert.Equal(2f, anim["walk"].speed);
		Assert.Equal(2, animator.audioAcionList.Length);
	}

	[Fact]
	public void FadeGoesDownAndUpBetweenItsOwnBounds()
	{
		TestWorld.Reset();
		GameObject obj = Under(ObjBase.ROOT.transform, "fade", new Vector3(0, 0, 0), 100);
		obj.AddComponent<MeshRenderer>().material = TestMaterial();
		ObjectFade fade = obj.AddComponent<ObjectFade>();
		fade.alphaMin = 0.2f;
		fade.alphaMax = 0.8f;
		TestWorld.Frames(1);

		TestWorld.TapWorld(0, 0);
		TestWorld.Frames(40);
		// The first tap fades to alphaMin 0.2 and the second back up to alphaMax 0.8, each within
		// 40 frames.
		Assert.Equal(0.2f, fade.getAlpha(), 3);
		TestWorld.TapWorld(0, 0);
		TestWorld.Frames(40);
		Assert.Equal(0.8f, fade.getAlpha(), 3);
	}

	[Fact]
	public void RigidTurnsByItsTorqueAndACollisionSendsItsMessageUnlessTheOtherIsIgnored()
	{
		TestWorld.Reset();
		ObjectRigid[] wheels = new ObjectRigid[2];
		for (int i = 0; i < 2; i++)
		{
			wheels[i] = Under(ObjBase.ROOT.transform, "wheel" + i, new Vector3(-200 + 400 * i, 0, 0), 100).AddComponent<ObjectRigid>();
			wheels[i].rigidbody.useGravity = false;
			wheels[i].torqueForce = 10 + 30 * i;
		}
		TestWorld.Frames(1);
		// Screen x 184 and 584 are world -200 and 200, so each wheel gets one frame of touch.
		Input.SetTouches(new Vector2(184, 512), new Vector2(584, 512));
		TestWorld.Frames(1);
		Input.SetTouches();
		TestWorld.Frames(5);
		// Torques 10 and 40 give small turns in a ratio of about 4, seen in rotation.z.
		Assert.InRange(wheels[1].transform.rotation.z / wheels[0].transform.rotation.z, 3.9f, 4.1f);

		string[] logs = new string[2];
		for (int i = 0; i < 2; i++)
		{
			ObjectOnCollideMessage bell = Under(ObjBase.ROOT.transform, "bell" + i, new Vector3(0, 300 * i, 0), 100).AddComponent<ObjectOnCollideMessage>();
			bell.onCollisionMessage = "RUNG-" + i;
			if (i == 1)
				bell.ignoredNames = new[] { "ball" };
			logs[i] = TestWorld.Logged(() =>
			{
				// Each ball starts 20 units from its bell, inside the bell's collider. The ball at
				// bell 1 is named "ball", which that bell ignores, so only RUNG-0 is logged.
				Under(ObjBase.ROOT.transform, "ball", new Vector3(20, 300 * i, 0), 100).AddComponent<Rigidbody>().useGravity = false;
				TestWorld.Frames(2);
			});
		}
		Assert.Contains("ROOT catched message: RUNG-0", logs[0]);
		Assert.DoesNotContain("RUNG-1", logs[1]);
	}

	[Fact]
	public void HorovodTurnsItsChildrenRoundAndKeepsOneOnItsCentreWhereItIs()
	{
		TestWorld.Reset();
		GameObject ring = Under(ObjBase.ROOT.transform, "ring", new Vector3(0, 0, 0), 0);
		Transform[] children = new Transform[3];
		for (int i = 0; i < 3; i++)
			children[i] = Under(ring.transform, "dancer" + i, new Vector3(0, 50 * i - 50, 0), 0).transform;
		ring.AddComponent<ObjectHorovod>();
		TestWorld.Frames(10);
		Assert.NotEqual(50f, children[2].localPosition.y);
		Assert.InRange(children[2].localPosition.y, -50f, 50f);
		Assert.Equal(new Vector3(0, 0, 0), children[1].localPosition);
	}

	static GameObject LastEnemy(GAME game)
	{
		// The newest entry in the game's enemy list, which also holds thrown ammo.
		return (GameObject)game.GetEnemiesList()[game.GetEnemiesList().Count - 1];
	}

	[Fact]
	public void EnemiesWaitTheirPrepareTimeThrowAmmoThatDiesOnHitAndBreakIntoPieces()
	{
		TestWorld.Reset();
		ACCOUNT.AddWeapongCount("MINE", 1); // the arena then waits for its start button: no other enemy comes
		GAME game = TestWorld.Arena(1);
		TestWorld.Frames(2);
		// The first FighterTower found is taken as the home.
		FighterTower home = (FighterTower)Object.FindObjectsOfType(typeof(FighterTower))[0];
		game.GenerateEnemy("ZOMBIE_HALF0", new Vector3(-200, -300, 0));
		Transform crawler = LastEnemy(game).transform;
		TestWorld.Frames(2);
		Vector3 placed = crawler.position;
		TestWorld.Frames(20);
		// The crawler keeps its place for its first 22 frames and has moved after 42.
		Assert.Equal(placed, crawler.position);
		TestWorld.Frames(20);
		Assert.NotEqual(placed, crawler.position);
		TestWorld.TapWorld(crawler.position.x, crawler.position.y);

		game.GenerateEnemy("ZOMBIE_ALPENIST", new Vector3(200, -300, 0));
		GameObject climber = LastEnemy(game);
		TestWorld.Frames(160);
		// After 160 frames the newest entry is the climber's ZOMBIE_KIRKA. Sixty frames later it
		// is gone and the home's health reads 295.
		GameObject axe = LastEnemy(game);
		Assert.StartsWith("ZOMBIE_KIRKA", axe.name);
		TestWorld.Frames(60);
		Assert.True(axe == null, "the axe is gone");
		Assert.Equal(295f, home.getHealth());

		Vector3 p = climber.transform.position;
		TestWorld.TapWorld(p.x, p.y);
		Assert.True(climber == null, "the climber is gone");
		// With the climber destroyed, the newest entry is again a ZOMBIE_KIRKA object.
		Assert.StartsWith("ZOMBIE_KIRKA", LastEnemy(game).name);
	}

	[Fact]
	public void TowerFencesItselfWithWiresThatSlowAnEnemyWalkingThrough()
	{
		TestWorld.Reset();
		ACCOUNT.AddWeapongCount("MINE", 1);
		GAME game = TestWorld.Arena(10);
		TestWorld.Frames(2);
		Vector3 home = GameObject.FindGameObjectWithTag("HOME").transform.position;
		Assert.Equal(8, game.GetObstacles().Length);
		foreach (FighterWeapong wire in game.GetObstacles())
		{
			float r = ((Vector2)(wire.transform.position - home)).magnitude;
			// Arena 10's eight wires each lie 130 to 150 units from the home in the xy plane.
			Assert.True(r >= 130 && r <= 150, wire.name + " at " + r);
		}

		game.GenerateEnemy("ZOMBIE_MAN", new Vector3(0, 0, 0));
		Transform enemy = LastEnemy(game).transform;
		TestWorld.Frames(2);
		float y = enemy.position.y;
		TestWorld.Frames(10);
		float free = enemy.position.y - y;
		TestWorld.Frames(60);
		y = enemy.position.y;
		TestWorld.Frames(10);
		// Ten frames among the wires must cover 0.3 of the distance that ten free frames covered,
		// to two decimals.
		Assert.Equal(0.3f * free, enemy.position.y - y, 2);
	}
}
