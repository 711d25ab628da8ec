/*
 * Checks single game rules: sector rounding, when the day runs, the warped clock, which ship is
 * the last contact, rising to the surface and the resource limit.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void MapPositionsRoundToTheNearestSectorCell()
	{
		// The expected cells fit dividing by 100 and rounding to the nearest: 51 gives 0.51, so 1,
		// and -309 gives -3.09, so -3.
		Assert.Equal(new Vector2(0f, 0f), Utils.mapToSectorCoordinates(new Vector2(49f, 51f)));
		Assert.Equal(new Vector2(1f, -1f), Utils.mapToSectorCoordinates(new Vector2(51f, -52f)));
		Assert.Equal(new Vector2(4f, -3f), Utils.mapToSectorCoordinates(new Vector2(400f, -309f)));
		Assert.Equal(new Vector2(-4f, 3f), Utils.mapToSectorCoordinates(new Vector2(-420f, 330f)));
	}

	[Fact]
	public void DayRunsFromSunriseUntilSunset()
	{
		Play.patrol();
		Session session = Play.find<Session>("Session");
		session._sunriseHour = 10;
		session._sunriseMinutes = 0;
		// With the patrol clock at 10:00, a sunrise at 10:00 counts as day but one at 10:01 does
		// not, and a sunset at 10:00 has already ended the day.
		Assert.True(session.isDay());
		session._sunriseMinutes = 1;
		Assert.False(session.isDay());
		session._sunriseMinutes = 0;
		session._sunsetHour = 10;
		session._sunsetMinutes = 0;
		Assert.False(session.isDay());
	}

	[Fact]
	public void TheClockRunsAtTheTimeWarpAcrossTheDate()
	{
		Play.patrol();
		Session session = Play.find<Session>("Session");
		session.setTimeWarp(3600);
		// At 3600x, 15 seconds are 15 hours. Starting from 10:00 this passes midnight and lands on
		// day 5 at 1:00.
		Player.wait(15f);
		Assert.Equal(5, session.getClockDay());
		Assert.Equal(1, session.getClockHours());
	}

	[Fact]
	public void TheLastContactIsTheNearestShip()
	{
		Play.patrol();
		ShipsManager ships = Play.find<ShipsManager>("ShipsManager");
		Assert.Equal("merchant", ships.getContactTypeString());
		// Moving the destroyer close makes it the last contact, along the negative x axis at
		// bearing 270. findByTransform returns null for the boat, which is not a ship.
		GameObject.Find("Destroyer").transform.position = new Vector3(-10f, 0f, 0f);
		Assert.Equal("warship", ships.getContactTypeString());
		Assert.Equal(270, ships.getBearingLastContact());
		Assert.Same(Play.find<Ship>("Destroyer"), ships.findByTransform(GameObject.Find("Destroyer").transform));
		Assert.Null(ships.findByTransform(Play.boat.transform));
	}

	[Fact]
	public void TheBoatRisesBackToAShallowerOrderAndSurfacesForTheBridge()
	{
		Play.patrol();
		Play.boat._currentDepth = 100f;
		Play.boat._depthTarget._depth = 0f;
		// Rising from 100 reaches 50 in ten seconds, five units a second, which is still too deep
		// for the bridge. Ten more seconds bring the boat to the surface at y 0.
		Player.wait(10f);
		Assert.Equal(50f, Play.boat.getCurrentDepth(), 0);
		Assert.False(Play.boat.isBridgeModePossible());
		Player.wait(10f);
		Assert.False(Play.boat.isUnderWater());
		Assert.True(Play.boat.isBridgeModePossible());
		Assert.Equal(0f, Play.boat.transform.position.y);
	}

	[Fact]
	public void AnyResourceUnderOnePercentRunsTheBoatOut()
	{
		Play.patrol();
		Assert.False(Play.boat.ranOutOfResources());
		Play.boat._batteryPercent = 1f;
		Assert.False(Play.boat.ranOutOfResources());
		// The limit is strictly below 1: at exactly 1 the boat has not run out.
		Play.boat._batteryPercent = 0.99f;
		Assert.True(Play.boat.ranOutOfResources());
	}
}
