// The host's input side: a player's taps, drags, holds and keys turned into frames of input.
using UnityEngine;

public static class Player
{
	public const float FRAME = 1f / 60f;

	public static void wait(float seconds)
	{
		int frames = System.Math.Max(1, (int)System.Math.Round(seconds / FRAME));
		for (int i = 0; i < frames; i++) Host.Frame(FRAME);
	}

	/// <summary>The finger down at x, y (screen pixels from the lower left) for one frame.</summary>
	public static void press(float x, float y, Vector2 moved = default)
	{
		Input.SetMouse(true, x, y);
		Input.SetTouches(touch(x, y, moved));
		Host.Frame(FRAME);
	}

	private static Touch touch(float x, float y, Vector2 moved)
	{
		return new Touch { position = new Vector2(x, y), deltaPosition = moved, deltaTime = FRAME,
			phase = moved.magnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary };
	}

	public static void release(float x, float y)
	{
		Input.SetMouse(false, x, y);
		Input.SetTouches();
		Host.Frame(FRAME);
	}

	public static void click(float x, float y)
	{
		press(x, y);
		press(x, y);
		release(x, y);
	}

	public static void hold(float x, float y, float seconds)
	{
		int frames = System.Math.Max(1, (int)System.Math.Round(seconds / FRAME));
		for (int i = 0; i < frames; i++) press(x, y);
		release(x, y);
	}

	/// <summary>Presses at the start, moves to the end in 30 frames, then lets go.</summary>
	public static void drag(float x1, float y1, float x2, float y2)
	{
		press(x1, y1);
		const int steps = 30;
		for (int i = 1; i <= steps; i++)
		{
			press(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps, new Vector2((x2 - x1) / steps, (y2 - y1) / steps));
		}
		release(x2, y2);
	}

	/// <summary>Two fingers on a level line centred on x, y, from pixels apart, spread or drawn
	/// together to to pixels in 30 frames, then lifted. They are touches only, not the mouse.</summary>
	public static void pinch(float x, float y, float from, float to)
	{
		const int steps = 30;
		for (int i = 0; i <= steps; i++)
		{
			float half = (from + (to - from) * i / steps) / 2f;
			Vector2 moved = new Vector2(i == 0 ? 0f : (to - from) / steps / 2f, 0f);
			Input.SetTouches(touch(x - half, y, moved * -1f), touch(x + half, y, moved));
			Host.Frame(FRAME);
		}
		Input.SetTouches();
		Host.Frame(FRAME);
	}

	public static void key(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Frame(FRAME);
		Input.SetKey(key, false);
		Host.Frame(FRAME);
	}
}
