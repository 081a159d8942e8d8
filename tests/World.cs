using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh world, in the menu scene as the game starts, its settings loaded.
/// </summary>
public abstract class World
{
	protected World()
	{
		Engine.Reset();
		GameManager._instance = null;
		typeof(GameManager).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Scenes.Register();
		Application.LoadLevel("MenuScene");
		Frames(2);
	}

	protected static GameManager Manager
	{
		get { return GameManager.Instance; }
	}

	protected static CCLevelController Level
	{
		get { return CCLevelController.Instance(); }
	}

	protected static void Frames(int pCount)
	{
		for (int i = 0; i < pCount; i++)
			Engine.Frame();
	}

	protected static void Seconds(float pSeconds)
	{
		Frames((int)Math.Round(pSeconds * 60));
	}

	protected static void Play(int pWorld, int pLevel)
	{
		Scenes.PlayLevel(pWorld, pLevel);
		Frames(1);
	}

	protected static void Build(Action pScene)
	{
		Engine.AddScene("Test", pScene);
		Application.LoadLevel("Test");
		Frames(1);
	}

	protected static void Escape()
	{
		Engine.PressKey(KeyCode.Escape);
		Frames(1);
	}

	protected static void Tap(string pButton)
	{
		Scenes.Tap(pButton);
	}

	protected static void Hit(float pSpeed, string pBy = "WreckingBall")
	{
		Scenes.Hit(pSpeed, pBy);
		Frames(1);
	}

	protected static bool Shown(string pName)
	{
		return GameObject.Find(pName) != null;
	}

	protected static T Find<T>(string pName) where T : class
	{
		return GameObject.Find(pName).GetComponentInChildren<T>();
	}

	protected static int Played(string pSound)
	{
		return Find<AudioSource>(pSound).playCount;
	}
}
