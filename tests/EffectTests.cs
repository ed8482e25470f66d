/*
 * Checks visual effects after scripted play: tweened pulses and rotations, blinking sprites and
 * fading images sampled frame by frame, scrolling backgrounds and their texture offsets, drag
 * events, auto-rotating weapons, crack particles and moving cars. Positions and angles are
 * compared through ToString, which rounds to two decimals, so small float drift does not fail a
 * check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class EffectTests {

	/// <summary>
	/// GameObject.Find skips inactive objects, so this throws when no active object has the name.
	/// </summary>
	static Transform T (string name) {
		return GameObject.Find (name).transform;
	}

	[Fact]
	public void TweenEffectsPulseSwingSpinAndBob () {
		Play.Start ("tap acceptBtn\nwait 0.3");
		Assert.Equal ("(0.99, 1.00, 1.00)", T ("tapArrow").localScale.ToString ());
		Assert.Equal ("(1.05, 1.05, 1.00)", T ("playFunc").localScale.ToString ());
		// Angles wrap into 0 to 360, so a turn of -1.5 degrees reads as 358.50.
		Assert.Equal ("(0.00, 0.00, 358.50)", T ("PrivacyPolicy").eulerAngles.ToString ());
		Assert.Equal ("(0.00, 0.00, 358.20)", T ("sunRays").eulerAngles.ToString ());
		Assert.Equal ("(0.00, 0.00, 344.70)", T ("spinner").eulerAngles.ToString ());
		Play.Do ("tap playFunc\nwait 0.3");
		Assert.Equal ("(1.00, 1.84, 0.95)", T ("levelArrow").position.ToString ());
		Assert.Equal ("(1.16, 2.00, 0.95)", T ("swipeArrow").position.ToString ());
	}

	[Fact]
	public void LoopRotateSpinsBombAndHelicopterCameraAboutY () {
		Play.Start (GameplayTests.toLevel + "\nset runTargetDead 1\nwait 2.5");
		Assert.Equal ("(0.00, 333.60, 0.00)", T ("bomb").eulerAngles.ToString ());
		Assert.Equal ("(0.00, 355.20, 0.00)", T ("heliCam").eulerAngles.ToString ());
	}

	[Fact]
	public void SpriteBlinksAndImageFadesToAndFro () {
		Play.Start ();
		var blinks = new HashSet<float> ();
		var fades = new List<float> ();
		// 150 samples 0.02 apart span three seconds. The sprite alpha may only ever be 0 or 1. The
		// image alpha must dip to between 0.3 and 0.4, and rise above 0.9 within samples 60 to 99,
		// about 1.2 to 2 seconds in.
		for (int i = 0; i < 150; i++) {
			Play.Do ("wait 0.02");
			blinks.Add (GameObject.Find ("stars").GetComponent<tk2dSprite> ().color.a);
			fades.Add (GameObject.Find ("glow").GetComponent<Image> ().color.a);
		}
		Assert.Equal (new HashSet<float> { 0, 1 }, blinks);
		Assert.InRange (fades.Min (), 0.3f, 0.4f);
		Assert.InRange (fades.Skip (60).Take (40).Max (), 0.9f, 1);
	}

	[Fact]
	public void BackgroundsScrollAndTheOffsetIsRestoredOnLeaving () {
		Play.Start ("tap acceptBtn\nwait 1");
		Assert.Equal ("(-3.12, 0.00, 0.00)", T ("clouds").position.ToString ());
		Play.Do ("tap playFunc\nwait 0.5");
		var material = GameObject.Find ("background").GetComponent<Renderer> ().sharedMaterial;
		Assert.Equal ("(0.16, 0.00)", material.GetTextureOffset ("_MainTex").ToString ());
		Assert.Equal (50, GameObject.Find ("partical1").GetComponent<Renderer> ().sortingOrder);
		Assert.True (GameObject.Find ("collision").GetComponent<ParticleSystem> ().isPlaying);
		Play.Do ("tap goBack");
		// The offset, read from the material reference taken above, must be back at zero after
		// leaving.
		Assert.Equal ("(0.00, 0.00)", material.GetTextureOffset ("_MainTex").ToString ());
	}

	[Fact]
	public void LevelOneTagsGrowThenShrinkOnceARun () {
		Play.Start (GameplayTests.toLevel + "\nwait 1.5");
		Assert.Equal (Vector3.one, T ("tag1").localScale);
		Play.Do ("wait 5");
		Assert.Equal (Vector3.zero, T ("tag8").localScale);
		// After a restart, tag1 is still at scale zero two seconds in, whereas the first run had
		// it at full size by 1.5 seconds.
		Play.Do ("tap pauseGame1\ntap restart\nwait 2");
		Assert.Equal (Vector3.zero, T ("tag1").localScale);
	}

	[Fact]
	public void DragFollowsThePointerAndRaisesItsEvents () {
		Play.Start ();
		var drag = GameObject.Find ("dragBall").GetComponent<Drag> ();
		var events = new List<string> ();
		drag.ActionDownEvent += () => events.Add ("down");
		drag.ActionMoveEvent += () => events.Add ("move");
		drag.ActionUpEvent += () => events.Add ("up");
		Play.Do ("mouse dragBall down 100 100\nmouse dragBall drag 300 250\nmouse dragBall up 300 250");
		Assert.Equal (new Vector3 (2, 1.5f, 0), drag.transform.position);
		// The event order is compared in full, so an extra or a missing move fails.
		Assert.Equal (new[] { "down", "move", "move", "up" }, events);
	}

	[Fact]
	public void WeaponSpinsOnDragAndAutoTurnResumesFourSecondsAfterTheLastRelease () {
		Play.Start (WeaponShopTests.toShop + "\nmouse weapon1 down 10 10\naxis Camera X 1\nmouse weapon1 up 10 10");
		var auto = GameObject.Find ("weapon1").GetComponent<AutoMoveAndRotate> ();
		float y = auto.transform.eulerAngles.y;
		Play.Do ("wait 1");
		Assert.True (auto.transform.eulerAngles.y < y);
		Assert.False (auto.enabled);
		// Auto turn is still off 3.9 seconds after this release and back on at 4.0. The 3.5-second
		// hold before it shows that the delay counts from the release, not from the press.
		Play.Do ("mouse weapon1 down 10 10\nwait 3.5\nmouse weapon1 up 10 10\nwait 3.9");
		Assert.False (auto.enabled);
		Play.Do ("wait 0.1");
		Assert.True (auto.enabled);
	}

	[Fact]
	public void CrackContactDestroysItAndPlaysItsParticlesWithoutRestarting () {
		Play.Start ("hit glass crack1\nwait 0.5");
		var first = GameObject.Find ("crackParticle1").GetComponent<ParticleSystem> ();
		Assert.True (first.isPlaying);
		Assert.True (GameObject.Find ("crackParticle2").GetComponent<ParticleSystem> ().isPlaying);
		Assert.False (GameObject.Find ("crackParticle3").GetComponent<ParticleSystem> ().isPlaying);
		Play.Do ("hit glass crack1\nhit glass crack2");
		// A second hit must not restart the first particles: their time keeps growing past the 0.5
		// seconds already waited.
		Assert.True (first.time > 0.5f);
		Assert.False (Play.Active ("crack1"));
		Assert.False (Play.Active ("crack2"));
		Assert.True (GameObject.Find ("crackParticle5").GetComponent<ParticleSystem> ().isPlaying);
	}

	[Fact]
	public void CarsRunOnceOrForeverAndWaitForThePlayerNearby () {
		Play.Start (GameplayTests.toLevel + "\nwait 1");
		Assert.True (GameObject.Find ("nearCarWheel1").GetComponent<AutoMoveAndRotate> ().enabled);
		Assert.Equal ("runningCar", GameObject.Find ("nearCarBody").tag);
		Assert.Equal ("runningCar", GameObject.Find ("truckBody").tag);
		Play.Do ("wait 4");
		// Five seconds in, the truck, which runs once, sits at its end point and has lost its
		// runningCar tag and its wheel spin.
		Assert.Equal (new Vector3 (20, 0, -10), T ("truck").position);
		Assert.Equal ("Untagged", GameObject.Find ("truckBody").tag);
		Assert.False (GameObject.Find ("truckWheel1").GetComponent<AutoMoveAndRotate> ().enabled);
		Assert.Equal (new Vector3 (-10, 0, 3), T ("nearCar").position);
		Assert.Equal (new Vector3 (30, 0, 30), T ("farCar").position);
		float x = T ("boat").position.x;
		// The boat must still be moving 30.5 seconds later.
		Play.Do ("wait 30.5");
		Assert.NotEqual (x, T ("boat").position.x);
	}
}
