/*
 * Each test boots a scene through World.Start, advances frames with Host.Run or Host.Step, and
 * then inspects the live objects, PlayerPrefs and the static fields of Game. Clicks reach the
 * scene either by object name through World.Click, or as a raw press and drag through Program.
 * Start-up arguments such as the screen size decide the device suffix. Each test therefore starts
 * its scene itself and reads Game.deviceSuffix only after that start.
 */
using UnityEngine;
using Xunit;

/// <summary>Start-up, the debug GUIs, FingerGod's routing and the scene dressing.</summary>
public class AppTests
{
	[Fact]
	public void StartUpPicksTheDeviceSuffixAndGoesOnToTheMenuKeepingTheAchievements()
	{
		// A 1136x640 screen must give "iPhone_". The later start without a screen argument must
		// give "iPad_", so the suffix is chosen again on every start.
		World.Start("--screen", "1136x640");
		Assert.Equal("iPhone_", Game.deviceSuffix);
		// Within half a second the start scene must hand over to the menu: a NewMenu exists,
		// Loader is gone, and the objects tagged "Achivement" have outlived the scene change.
		Host.Run(0.5f);
		Assert.NotNull(Object.FindObjectOfType(typeof(NewMenu)));
		Assert.Null(GameObject.Find("Loader"));
		Assert.NotEmpty(GameObject.FindGameObjectWithTag("Achivement").GetComponents<Achivement>());

		World.Start(Scenes.START);
		Assert.Equal("iPad_", Game.deviceSuffix);
	}

	[Fact]
	public void DebugGuisCompleteAnAchievementAndClearThePrefs()
	{
		World.Start(Scenes.START);
		Host.LoadScene("iPad_Game");
		Host.Step();
		// The value is set just before the click and must be gone after one frame.
		PlayerPrefs.SetInt("HighScore", 5);
		Host.ClickGuiButton("Clear Stats");
		Host.Step();
		Assert.False(PlayerPrefs.HasKey("HighScore"));

		Host.ClickGuiButton("DO BUG!!!!!!11111");
		Host.Step();
		// RESET must clear the same component that the bug button completed, so it is looked up
		// once and then checked twice.
		var first = GameObject.FindGameObjectWithTag("Achivement").GetComponent<Achivement>();
		Assert.True(first.complete);
		Host.ClickGuiButton("RESET");
		Host.Step();
		Assert.False(first.complete);
	}

	[Fact]
	public void FingerGodSendsAPressReleasedOffItsObjectBackToThatObject()
	{
		// These are static fields of Game, so they are set here explicitly before the menu loads.
		Game.isPlaying = Game.finishedGame = false;
		World.Start("Menu");
		World.Click("SettingsButton");
		Host.Step();
		// The old menu's volume knob stops at its track's end while the pointer goes on: the release falls off the
		// knob, FingerGod cancels the press on it, and its Button ends the slide there.
		var knob = Program.Find("Indicator", 0).transform;
		// A drag of -600 pixels runs far past the knob's track, so the volume must bottom out at
		// 0.
		Program.Drag(knob.gameObject, new Vector2(-600, 0));
		Assert.Equal(0f, PlayerPrefs.GetFloat("Volume"));
		var end = knob.position;
		// A later click elsewhere must leave the knob where it is, which shows that no press
		// stayed on it.
		World.Click("MusicOff");
		Assert.Equal(end, knob.position);
	}

	[Fact]
	public void SceneDressingMovesAndHidesAsTheScriptsSay()
	{
		World.Start("iPad_Game");
		var radar = GameObject.Find("Radar").transform;
		var flag = GameObject.Find("Flag").transform;
		var flagStart = flag.localRotation;
		var sprites = GameObject.Find("Sprites").transform;
		Host.Run(3);

		Assert.Null(GameObject.Find("TouchHint"));
		Assert.Equal(new Vector3(3, 0, 9.3f), ((HUD)Object.FindObjectOfType(typeof(HUD))).a380Text.transform.localPosition);
		Assert.NotEqual(Quaternion.identity, radar.rotation);
		Assert.NotEqual(flagStart, flag.localRotation);
		int shown = 0;
		foreach (Transform sprite in sprites) if (sprite.gameObject.activeSelf) shown++;
		Assert.Equal(1, shown);
		float cone = GameObject.Find("WindCone").transform.eulerAngles.y;
		// eulerAngles reports 0 to 360 degrees, so a yaw within 5 degrees either side of 0 reads
		// as at most 5 or at least 355.
		Assert.True(cone <= 5 || cone >= 355);

		var plane = ((Airplane)Object.FindObjectOfType(typeof(Airplane))).transform;
		var shadow = plane.GetComponentInChildren<Shadow>().transform;
		// The shadow must sit 0.25 units from the plane, on the side facing away from the Sun. A
		// Sun straight overhead, for example, puts the shadow 0.25 units below the plane.
		var away = (plane.position - GameObject.Find("Sun").transform.position).normalized * 0.25f;
		Assert.True(Vector3.Distance(plane.position + away, shadow.position) < 1e-3f);
	}
}
