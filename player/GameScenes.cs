// The player's game scenes (MainScene, CastleScene, SkyScene), built in code.
static partial class Scenes
{
	static void MainScene() { }

	static void CastleScene() { }

	static void SkyScene() { }
}
