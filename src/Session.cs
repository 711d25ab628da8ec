using System;
using UnityEngine;

/// <summary>
/// The patrol's clock. It starts at the scene's date and time and runs at the frame time multiplied
/// by the time warp.
/// </summary>
public class Session : MonoBehaviour
{
	public int _year = 1942;
	public int _month = 1;
	public int _day = 1;
	public int _hour = 12;
	public int _minute = 0;

	public int _sunriseHour = 6;
	public int _sunriseMinutes = 0;
	public int _sunsetHour = 18;
	public int _sunsetMinutes = 0;

	private int _timeWarp = 1;
	private DateTime _clock;

	void Awake()
	{
		_clock = new DateTime(_year, _month, _day, _hour, _minute, 0);
	}

	void Update()
	{
		_clock = _clock.AddSeconds(Time.deltaTime * _timeWarp);
	}

	public void setTimeWarp(int timeWarp)
	{
		_timeWarp = timeWarp;
	}

	public int getClockYear() { return _clock.Year; }
	public int getClockMonth() { return _clock.Month; }
	public int getClockDay() { return _clock.Day; }
	public int getClockHours() { return _clock.Hour; }
	public int getClockMinutes() { return _clock.Minute; }

	public int getSunriseHour() { return _sunriseHour; }
	public int getSunriseMinutes() { return _sunriseMinutes; }
	public int getSunsetHour() { return _sunsetHour; }
	public int getSunsetMinutes() { return _sunsetMinutes; }

	/// <summary>
	/// True from sunrise until sunset by the clock.
	/// </summary>
	public bool isDay()
	{
		int now = _clock.Hour * 60 + _clock.Minute;
		return now >= _sunriseHour * 60 + _sunriseMinutes && now < _sunsetHour * 60 + _sunsetMinutes;
	}
}
