using System;
using System.IO;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh start of the game for each test: an empty save folder, the game's statics as at launch,
// the same random spawns every run, and a script's exception failing the test instead of being
// logged.
public abstract class Fresh : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N"));

	protected Fresh()
	{
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;
		Engine.Reset();
		UnityEngine.Random.InitState(7);
		Engine.Error = e => ExceptionDispatchInfo.Capture(e).Throw();
		GameManager.playMusic = GameManager.playSound = GameManager.firstPlay = true;
		GameManager.noAds = false;
		GameManager.numberPlayGame = 0;
		BoxController.numberOfMessageBox = 0;
		GamePlayManager.GamePause = false;
		GamePlayManager.gamePlayInstall = null;
		HeroControl.heroInstall = null;
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(folder, true);
	}
}
