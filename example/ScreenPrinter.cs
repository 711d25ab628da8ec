// The host's output side: what the screen shows, as text.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Vectrosity;

public static class ScreenPrinter
{
	public static string print()
	{
		var screen = new StringBuilder();
		// The header line gives the scene name, the time to two decimals, and the state summary.
		screen.AppendLine(string.Format("== {0}, {1:0.00} s: {2}", Host.sceneName, Time.time, state()));
		// Only enabled perspective cameras are listed; the fog note goes on Camera.main alone, and
		// only while RenderSettings.fog is on.
		foreach (Camera camera in Host.live<Camera>().Where(c => c.enabled && !c.orthographic))
		{
			screen.AppendLine(string.Format("camera {0} at {1}: rotation {2}, field of view {3}{4}", camera.name,
				camera.transform.position, camera.transform.eulerAngles, camera.fieldOfView, RenderSettings.fog && camera == Camera.main ? ", under water fog" : ""));
		}
		foreach (GameObject go in Host.objects().Where(g => g.activeInHierarchy))
		{
			string shown = describe(go);
			if (shown == null) continue;
			// An object under a camera is placed through that camera and hidden while the camera
			// is disabled; any other object goes through Camera.main.
			Camera camera = go.GetComponentInParent<Camera>();
			if (camera != null && !camera.enabled) continue;
			Camera through = camera ?? Camera.main;
			if (through == null) continue;
			Vector3 at = through.WorldToScreenPoint(go.transform.position);
			// Only world objects are culled: behind the camera, past its far plane, or off the
			// screen. Screen objects print even at positions beyond the edge.
			if (camera == null && (at.z <= 0f || at.z > through.farClipPlane || at.x < 0f || at.y < 0f || at.x > Screen.width || at.y > Screen.height)) continue;
			screen.AppendLine(string.Format("{0} at ({1:0}, {2:0}): {3}", go.name, at.x, at.y, shown));
		}
		foreach (VectorLine line in VectorLine.lines().Where(l => l.active))
		{
			screen.AppendLine(string.Format("line {0}, alpha {1}: {2}", line.name, line.color.a,
				string.Join(" ", line.screenPoints.Select(p => string.Format("({0:0}, {1:0})", p.x, p.y)))));
		}
		// Playing sources are listed by object name, and the line is left out when none is
		// playing.
		string[] sounds = Host.live<AudioSource>().Where(a => a.isPlaying).Select(a => a.name).ToArray();
		if (sounds.Length > 0) screen.AppendLine("playing: " + string.Join(", ", sounds));
		return screen.ToString();
	}

	private static string state()
	{
		// Each part appears only when its object exists, so the menu and the patrol scenes give
		// different summaries.
		var parts = new List<string>();
		GameObject found = GameObject.Find("ButtonStates");
		if (found) parts.Add("menu page " + found.GetComponent<ButtonStates>().getCurrentState());
		found = GameObject.Find("ViewStateManager");
		if (found) parts.Add("view " + found.GetComponent<ViewStateManager>().getCurrentState());
		found = GameObject.Find("StateManager");
		if (found) parts.Add("patrol " + found.GetComponent<StateManager>().getCurrentState());
		found = GameObject.Find("DialogManager");
		// The two scenes share the name DialogManager, so the component type found decides which
		// dialog enum is printed.
		if (found && found.GetComponent<DialogManagerInMenu>() is DialogManagerInMenu menuDialogs)
			parts.Add("dialog " + (menuDialogs.showDialog() ? menuDialogs.getCurrentState().ToString() : "none"));
		if (found && found.GetComponent<DialogManager>() is DialogManager dialogs)
			parts.Add("dialog " + (dialogs.showDialog() ? dialogs.getCurrentState().ToString() : "none"));
		found = GameObject.Find("us_balao");
		if (found) parts.Add(string.Format("depth {0:0} ft", found.GetComponent<Submarine>().getCurrentDepth()));
		return string.Join(", ", parts);
	}

	/// <summary>What an object shows, or null when it shows nothing.</summary>
	private static string describe(GameObject go)
	{
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer == null || !renderer.enabled) return null;
		tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
		if (text != null)
		{
			// Newlines are escaped so that each object stays on one output line.
			return text.shownText.Length == 0 ? null : "\"" + text.shownText.Replace("\n", "\\n") + "\"" + alpha(text.color);
		}
		tk2dSprite sprite = go.GetComponent<tk2dSprite>();
		// An object with a renderer but no text or sprite is printed as (3D).
		if (sprite == null) return "(3D)";
		string shown = "sprite " + sprite.spriteName + alpha(sprite.color);
		// The scale is printed only when it differs from 1.
		if (sprite.scale.x != 1f) shown += string.Format(", scale {0:0.##}", sprite.scale.x);
		if (sprite is tk2dClippedSprite clipped) shown += string.Format(", clipped to {0:0.##}", clipped.clipTopRight.x);
		float angle = go.transform.eulerAngles.z;
		if (angle != 0f) shown += string.Format(", turned {0:0.#}", angle);
		return shown;
	}

	private static string alpha(Color color)
	{
		// The alpha is added only when it is below 1, so fully opaque items print without it.
		return color.a < 1f ? string.Format(", alpha {0:0.##}", color.a) : "";
	}
}
