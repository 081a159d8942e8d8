/*
 * Checks the level's interactive objects: bricks that wear down and break, three kinds of lift,
 * sliding doors, the alpha pulse on sprites, and the buttons of the destructible-sprite demo. The
 * helpers Y and Button read a lift's height and press or release the IButton on a named object.
 * The tests drive objects through that input and then read their transforms after a known number
 * of frames. Positions are compared to a few decimal places, because motion advances in per-frame
 * steps at 60 frames a second.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectTests : World
{
	static float Y(string pName)
	{
		// Reads the height of the elevator part, which is where the lift's motion shows.
		return GameObject.Find(pName).GetComponent<PElevator>().elevator.transform.position.y;
	}

	static void Button(string pName, bool pDown)
	{
		// GetComponentInChildren finds the IButton anywhere under the named object.
		Find<IButton>(pName).OnButton(pDown);
	}

	[Theory]
	[InlineData(true, "Bricks_Big/")]
	[InlineData(false, "Bricks_Small/")]
	public void TheBrickSpriteStepsAsItsDurabilityFalls(bool pBig, string pSprite)
	{
		Play(1, 1);
		// The size is set before the first frame, so the first sprite already uses the matching
		// prefix.
		Find<PBrickDestroy>("Brick").isBig = pBig;
		Frames(1);
		// The sprite name is the size prefix plus a stage: 0 when new, 1 after one speed-2 hit and
		// 2 after a second, with the brick still unsolved.
		Assert.Equal(pSprite + "0", Find<tk2dSprite>("Brick").spriteName);
		Hit(2);
		Assert.Equal(pSprite + "1", Find<tk2dSprite>("Brick").spriteName);
		Hit(2);
		Assert.Equal(pSprite + "2", Find<tk2dSprite>("Brick").spriteName);
		Assert.False(Find<PBrickDestroy>("Brick").solved);
	}

	[Fact]
	public void OnlyTheWreckingBallBreaksTheBrickOnceWithItsExplosionSound()
	{
		Play(1, 1);
		// The added collider lets the vehicle strike the brick, yet its speed-10 hit plays no
		// Slam, while a speed-6 hit from the wrecking ball breaks the brick.
		GameObject.Find("Vehicle").AddComponent<Collider2D>();
		Hit(10, "Vehicle");
		Assert.Equal(0, Played("Slam"));
		Hit(6);
		PBrickDestroy brick = Find<PBrickDestroy>("Brick");
		Assert.True(brick.solved);
		Assert.True(brick.GetComponent<Collider2D>().isTrigger);
		Assert.Equal(0, brick.GetComponent<tk2dSprite>().color.a);
		Assert.True(Shown("Explosion"));
		Assert.Equal(1.8f, Find<AudioSource>("Slam").volume, 3);
		// The explosion sound is counted only after one more frame.
		Frames(1);
		Assert.Equal(1, Played("Explosion"));
		// A second hit on the broken brick plays nothing more, so Slam and the brick's own source
		// each stay at one play.
		Hit(6);
		Assert.Equal(1, Played("Slam"));
		Assert.Equal(1, brick.GetComponent<AudioSource>().playCount);
	}

	[Fact]
	public void TheBrickAndItsExplosionAreSilentWithSoundOff()
	{
		// Sound is turned off before the level loads.
		Manager.SetSound(false);
		Play(1, 1);
		Hit(6);
		Frames(1);
		Assert.True(Shown("Explosion"));
		Assert.Equal(0, Played("Slam") + Played("Explosion") + Find<AudioSource>("Brick").playCount);
	}

	[Fact]
	public void TheAutomaticLiftRisesToItsEndWaitsAndComesBack()
	{
		Play(1, 1);
		// The timeline in seconds: the lift is near 1 at 1, at the top, 2, by 2.5, still there at
		// 3.9, and back near 1 at 5, with its signal on.
		Seconds(1);
		Assert.Equal(1, Y("Lift_AUTOMATIC"), 1);
		Seconds(1.5f);
		Assert.Equal(2, Y("Lift_AUTOMATIC"), 3);
		Seconds(1.4f);
		Assert.Equal(2, Y("Lift_AUTOMATIC"), 3);
		Seconds(1.1f);
		Assert.Equal(1, Y("Lift_AUTOMATIC"), 1);
		Assert.Equal("Signal/On", Find<tk2dSprite>("Lift_AUTOMATIC").spriteName);
	}

	[Fact]
	public void TheOneDirectionLiftMovesWhilePressedAndReturnsWhenReleased()
	{
		Play(1, 1);
		// While held, the lift is near 1 after 1 s and reaches 2 by 2.5 s, with the signal On
		// while moving and Off at the top. Once released, it runs back to 0 over the same times.
		Button("Lift_ONEDIRECTION", true);
		Seconds(1);
		Assert.Equal(1, Y("Lift_ONEDIRECTION"), 1);
		Assert.Equal("Signal/On", Find<tk2dSprite>("Lift_ONEDIRECTION").spriteName);
		Seconds(1.5f);
		Assert.Equal(2, Y("Lift_ONEDIRECTION"), 3);
		Assert.Equal("Signal/Off", Find<tk2dSprite>("Lift_ONEDIRECTION").spriteName);
		Button("Lift_ONEDIRECTION", false);
		Seconds(1);
		Assert.Equal(1, Y("Lift_ONEDIRECTION"), 1);
		Seconds(1.5f);
		Assert.Equal(0, Y("Lift_ONEDIRECTION"), 3);
		Assert.Equal("Signal/Off", Find<tk2dSprite>("Lift_ONEDIRECTION").spriteName);
	}

	[Fact]
	public void TheUpAndDownLiftMovesOnlyWhilePressed()
	{
		Play(1, 1);
		// One second pressed and one second released leave the lift near 1, so it stops instead of
		// returning, and pressing again carries it on to 2.
		Button("Lift_UPNDOWN", true);
		Seconds(1);
		Button("Lift_UPNDOWN", false);
		Seconds(1);
		Assert.Equal(1, Y("Lift_UPNDOWN"), 1);
		Assert.Equal("Signal/Off", Find<tk2dSprite>("Lift_UPNDOWN").spriteName);
		Button("Lift_UPNDOWN", true);
		Seconds(1.5f);
		Assert.Equal(2, Y("Lift_UPNDOWN"), 3);
	}

	[Fact]
	public void ALiftWithANegativeHeightRunsBelowItsStart()
	{
		// Build loads a scene holding only this lift with height -2, so it sinks to -2 while held
		// and climbs back to 0 when released.
		Build(() => Scenes.MakeLift("Lift", PElevator.ElevatorType.ONEDIRECTION, -2));
		Button("Lift", true);
		Seconds(2.5f);
		Assert.Equal(-2, Y("Lift"), 3);
		Button("Lift", false);
		Seconds(2.5f);
		Assert.Equal(0, Y("Lift"), 3);
	}

	[Fact]
	public void DoorsOpenWhilePressedAndCloseWhenReleased()
	{
		Play(1, 1);
		Button("Door", true);
		Button("DoorVertical", true);
		Seconds(3);
		// The sliding door is read on x and the vertical one on y. After three seconds each lies
		// between 2.5 and 3 when open and between 0 and 0.5 when closed.
		Assert.InRange(Find<PGrapDoor>("Door").elevator.transform.position.x, 2.5f, 3);
		Assert.InRange(Find<PGrapDoorVertical>("DoorVertical").elevator.transform.position.y, 2.5f, 3);
		Assert.Equal("Signal/On", Find<tk2dSprite>("DoorVertical").spriteName);
		Button("Door", false);
		Button("DoorVertical", false);
		Seconds(3);
		Assert.InRange(Find<PGrapDoor>("Door").elevator.transform.position.x, 0, 0.5f);
		Assert.InRange(Find<PGrapDoorVertical>("DoorVertical").elevator.transform.position.y, 0, 0.5f);
		Assert.Equal("Signal/Off", Find<tk2dSprite>("DoorVertical").spriteName);
	}

	[Fact]
	public void NothingMovesWhilePaused()
	{
		Play(1, 1);
		Button("Lift_ONEDIRECTION", true);
		Button("Door", true);
		// The pause comes while both objects are still held. Their positions are taken after the
		// pause frame and must not change over the next 60 frames.
		Escape();
		float lift = Y("Lift_ONEDIRECTION"), door = Find<PGrapDoor>("Door").elevator.transform.position.x;
		Seconds(1);
		Assert.Equal(lift, Y("Lift_ONEDIRECTION"));
		Assert.Equal(door, Find<PGrapDoor>("Door").elevator.transform.position.x);
	}

	[Fact]
	public void ThePulseDrivesTheAlphaAndKeepsTheColour()
	{
		// Seven frames give Time.time a nonzero value. The alpha then follows sin(10t)/4 + 0.2,
		// while red, green and blue keep their set values.
		Build(() => new GameObject("Pulse").AddComponent<AlphaPulse>().gameObject.AddComponent<tk2dSprite>().color = new Color(0.2f, 0.4f, 0.6f, 1));
		Frames(7);
		Color color = Find<tk2dSprite>("Pulse").color;
		Assert.Equal(Math.Sin(Time.time * 10) / 4 + 0.2f, color.a, 4);
		Assert.Equal(new[] { 0.2f, 0.4f, 0.6f }, new[] { color.r, color.g, color.b });
	}

	[Fact]
	public void ThePulseUsesTheSlicedSpritesColourWhenBothArePresent()
	{
		Build(() =>
		{
			GameObject pulse = new GameObject("Pulse");
			pulse.AddComponent<tk2dSprite>().color = Color.green;
			pulse.AddComponent<tk2dSlicedSprite>().color = Color.black;
			pulse.AddComponent<AlphaPulse>();
		});
		// With both sprite kinds present, the sliced sprite's black is the colour that gets
		// pulsed. It is also written into the plain sprite, whose green drops to 0 and whose alpha
		// matches.
		Frames(1);
		Assert.Equal(0, Find<tk2dSprite>("Pulse").color.g);
		Assert.Equal(Find<tk2dSprite>("Pulse").color.a, Find<tk2dSlicedSprite>("Pulse").color.a);
	}

	[Fact]
	public void TheDemoButtonsActOnEveryDestructibleSprite()
	{
		// Each demo button is followed by one frame. Halve takes the 64- and 32-wide alpha maps to
		// 32x32 and 16x8, and after two Sharpness clicks the sharpness is 4 with a split minimum
		// of 8. Each map's mean alpha ends below 1.
		Application.LoadLevel("D2D_Demo");
		Frames(1);
		foreach (string button in new[] { "Halve", "Blur", "Sharpness", "Sharpness" })
		{
			Engine.Click(button);
			Frames(1);
		}
		D2D_DestructibleSprite[] sprites = D2D_DestructibleSprite.DestructibleSprites;
		Assert.Equal(new[] { "32x32 8 4", "16x8 8 4" }, sprites.Select(s => s.AlphaWidth + "x" + s.AlphaHeight + " " + s.SplitMinPixels + " " + s.Sharpness));
		Assert.All(sprites, s => Assert.True(s.AlphaData.Average() < 1));
		// Reload rebuilds the sprites at their first widths, 64 and 32.
		Engine.Click("Reload");
		Frames(1);
		Assert.Equal(new[] { 64, 32 }, D2D_DestructibleSprite.DestructibleSprites.Select(s => s.AlphaWidth));
	}
}
