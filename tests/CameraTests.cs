using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
	// Walking apart, the camera follows the fighters' middle, zooms out with their spread, keeps above the
	// arena's floor; the world camera copies the zoom, the vignette takes the stage's colour, the water its reflection.
	[Fact]
	public void CameraFollowsAndZoomsOnTheFighters()
	{
		Shader.SetGlobalTexture("_ReflectionTexture", null);
		Load("KombatMikeForest");
		Run("wait 200", "hold A RightArrow", "wait 80", "release A RightArrow", "wait 150");
		Vector3 a = HeroController.heroes[0].transform.position, b = HeroController.heroes[1].transform.position;
		float size = 100 + Mathf.Clamp01((b.x - a.x - 250) / 150) * 30;
		Assert.True(b.x - a.x > 300);
		Assert.Equal(size, Camera.main.orthographicSize, 0.1f);
		Transform rig = Find<CameraController>().transform;
		Assert.Equal((a.x + b.x) / 2, rig.position.x, 0.5f);
		Assert.Equal(-150 + size, rig.position.y, 0.5f);
		Assert.Equal(Camera.main.orthographicSize, Find<WorldCameraFollowOrtho>().GetComponent<Camera>().orthographicSize);
		Assert.Equal(LevelController.instance.vignetteColour, Find<Vignetting>().vignetteColor);
		Texture reflection = Shader.GetGlobalTexture("_ReflectionTexture");
		Assert.Equal(480, reflection.width);
		Assert.Equal(270, reflection.height);
		Assert.Equal(FilterMode.Point, reflection.filterMode);
	}

	// A falling grave counts twice against the fighters' middle (grave at x 50, fighters at 0: 33) until it
	// has landed; the camera's x stays where the arena's sides allow.
	[Fact]
	public void CameraLeansTowardFallingGraveAndStaysInArena()
	{
		Load("KombatMikeForest");
		Engine.Step(2);
		GraveStone grave = HeroController.instance.hero3Graves[0];
		grave.gameObject.SetActive(true);
		Engine.Step(135);
		Assert.Same(grave, GraveStone.activeGrave);
		Transform rig = Find<CameraController>().transform;
		Assert.InRange(rig.position.x, 30, 33.4f);
		Engine.Step(20);
		Assert.Null(GraveStone.activeGrave);
		Assert.Contains("sound: deathGongSounds", Lines);
		Find<CameraController>().minArenaX = -150;
		Engine.Step(100);
		Assert.Equal(-150 + 100 * Camera.main.aspect, rig.position.x, 0.1f);
	}

	// Each kind of shake moves its own axis, first one way, by remaining time times its scale (Down by m
	// alone), and ends centred after its duration, at the fixed z.
	[Theory]
	[InlineData(ScreenShakeType.Right, 0, 30, 1, true)]
	[InlineData(ScreenShakeType.Left, Mathf.PI, 30, 1, true)]
	[InlineData(ScreenShakeType.Up, 0, 20, 1, false)]
	[InlineData(ScreenShakeType.Down, Mathf.PI / 2, 50, 2, false)]
	public void ShakeMovesItsAxisAndSettles(ScreenShakeType type, float phase, float speed, float scale, bool horizontal)
	{
		ScreenShake shake = new GameObject("Camera").AddComponent<ScreenShake>();
		ScreenShake.Shake(type, 2);
		Engine.Step();
		float expected = Mathf.Sin(phase + speed / 60) * (0.5f - 1 / 60f) * scale;
		Vector3 p = shake.transform.localPosition;
		Assert.Equal(expected, horizontal ? p.x : p.y, 4);
		Assert.Equal(0, horizontal ? p.y : p.x);
		Engine.Step(30);
		Assert.Equal(new Vector3(0, 0, -200), shake.transform.localPosition);
	}

	// A rumble shakes both axes by at most its remaining time times 0.4 m, and ends after m seconds.
	[Fact]
	public void RumbleShakesBothAxesForMSeconds()
	{
		ScreenShake shake = new GameObject("Camera").AddComponent<ScreenShake>();
		ScreenShake.Shake(ScreenShakeType.Rumble, 1);
		Engine.Step(40);
		Vector3 p = shake.transform.localPosition;
		Assert.True(p.x != 0 && p.y != 0 && Mathf.Abs(p.x) <= 0.4f * 20 / 60f && Mathf.Abs(p.y) <= 0.4f * 20 / 60f, p.ToString());
		Engine.Step(21);
		Assert.Equal(new Vector3(0, 0, -200), shake.transform.localPosition);
	}

	// A flash sets the colour blend and holds it for its frame, then fades at 9 a second until the effect is off;
	// flashing with no ScreenFlash awake does nothing.
	[Fact]
	public void FlashFadesAndTurnsOff()
	{
		ScreenFlash.Flash(1);
		Load("KombatMikeForest");
		AmplifyColorEffect colour = Camera.main.GetComponent<AmplifyColorEffect>();
		ScreenFlash.Flash(0.5f);
		Assert.True(colour.enabled);
		Engine.Step();
		Assert.Equal(0.5f, colour.BlendAmount);
		Engine.Step(2);
		Assert.Equal(0.2f, colour.BlendAmount, 4);
		Assert.True(colour.enabled);
		Engine.Step(2);
		Assert.False(colour.enabled);
	}
}
