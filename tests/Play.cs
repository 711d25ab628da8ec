/*
 * Static helpers that load the menu or patrol scene on a freshly reset state, then find objects by
 * name and read them or tap them. Tests share these statics and the game's singletons, so parallel
 * test runs are turned off for the assembly.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a scene the way the example does, on a fresh game state and storage folder.</summary>
public static class Play
{
	static Play() { Scenes.register(); }

	public static void menu()
	{
		fresh();
		Host.LoadScene(Scenes.MENU);
		// 2.5 seconds lets the menu buttons finish sliding in.
		Player.wait(2.5f);
	}

	public static void patrol()
	{
		fresh();
		Host.LoadScene(Scenes.PATROL);
		Player.wait(0.1f);
	}

	private static void fresh()
	{
		// Each scene gets a new random folder under the temp path, so a preferences file saved by
		// one test is never read by the next.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "submarine-tests", Path.GetRandomFileName());
		GameData._instance = new GameData();
		Preferences._instance = new Preferences();
		Globals._guiEnabled = true;
		// Mouse and touch state is cleared, so input left over from an earlier test cannot reach
		// the new scene.
		Input.SetMouse(false, 0f, 0f);
		Input.SetTouches();
	}

	public static T find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	public static string sprite(string name) { return find<tk2dSprite>(name).spriteName; }

	public static string text(string name) { return find<tk2dTextMesh>(name).shownText; }

	public static bool shows(string name) { return find<Renderer>(name).enabled; }

	public static Submarine boat { get { return find<Submarine>("us_balao"); } }

	public static ViewStateManager views { get { return find<ViewStateManager>("ViewStateManager"); } }

	public static ViewStateManager.State view { get { return views.getCurrentState(); } }

	/// <summary>Where an object stands on screen, through the 2D camera it sits on.</summary>
	public static Vector3 at(string name)
	{
		GameObject go = GameObject.Find(name);
		return go.GetComponentInParent<Camera>().WorldToScreenPoint(go.transform.position);
	}

	public static void near(string name, float x, float y)
	{
		Vector3 p = at(name);
		// Both screen coordinates must lie within half a unit of the expected point.
		Assert.InRange(p.x, x - 0.5f, x + 0.5f);
		Assert.InRange(p.y, y - 0.5f, y + 0.5f);
	}

	public static void tap(string name)
	{
		Vector3 p = at(name);
		Player.click(p.x, p.y);
	}
}
