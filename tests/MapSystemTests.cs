/*
 * Checks the map screen and the system screen: markers and lines placed on screen, the
 * target-sector animation and its message, waypoint clicks, day and night art, the hull and
 * water-temperature gauges, damage sprites and the order of repairs. Each test starts from
 * Play.patrol, sets boat or system fields directly and waits so that the views update. It then
 * reads positions through Play.near and Play.at, and reads sprites and texts by object name. The
 * systems property fetches the boat's Systems object on each use.
 */
using UnityEngine;
using Vectrosity;
using Xunit;

public class MapSystemTests
{
	private static Systems systems { get { return Play.boat.getSystems(); } }

	[Fact]
	public void MapShowsTheBoatItsCourseWhileMovingTheScaleAndThePatrolArea()
	{
		Play.patrol();
		// Before the map button is tapped the player marker is hidden; after the tap and one wait
		// it shows at 940,110.
		Assert.False(Play.shows("Map Player Position"));
		Play.tap("Button Map View");
		Player.wait(0.1f);
		Assert.True(Play.shows("Map Player Position"));
		Play.near("Map Player Position", 940f, 110f);
		Assert.False(Play.shows("Map Player Course"));
		Assert.True(Play.shows("Map Scale"));
		// The only vector line is the patrol area, with five screen points from its last Draw3D.
		VectorLine area = Assert.Single(VectorLine.lines());
		Assert.Equal(5, area.screenPoints.Count);
		Assert.Equal(500f, area.screenPoints[0].x, 1);
		Assert.Equal(203f, area.screenPoints[2].y, 1);
		// An alpha of 191 or more is at least about three quarters opaque (191/255 ≈ 0.75).
		Assert.InRange(area.color.a, 191, 255);

		Play.boat._velocity = 5f;
		Play.boat._angle = 60f;
		// At speed 5 the course marker shows, and a heading of 60 turns it to 120° about z.
		Player.wait(0.1f);
		Assert.True(Play.shows("Map Player Course"));
		Assert.Equal(120f, GameObject.Find("Map Player Course").transform.eulerAngles.z, 1);

		Play.boat._isInDetailMap = true;
		Player.wait(0.1f);
		// In the detail map the boat sits at the centre of the 1280×720 screen, the scale is
		// hidden, and the area line is kept but inactive.
		Play.near("Map Player Position", 640f, 360f);
		Assert.False(Play.shows("Map Scale"));
		Assert.False(Assert.Single(VectorLine.lines()).active);
	}

	[Fact]
	public void ANewTargetSectorAnimatesItsMarkerAndAnnouncesTheCourse()
	{
		Play.patrol();
		Play.tap("Button Map View");
		Player.wait(1f);
		Assert.Equal("", Play.text("Map Target Text"));
		Play.boat._targetSector = new Vector2(100f, 103f);
		// The set time is the current time, so the sector counts as just changed.
		Play.boat._targetSectorSetTime = Time.time;
		Player.wait(0.25f);
		tk2dSprite marker = Play.find<tk2dSprite>("Map Target Sector");
		// A quarter second in, the marker is at scale 1.5 and half alpha, and the message is fully
		// opaque.
		Assert.Equal(1.5f, marker.scale.x, 1);
		Assert.Equal(0.5f, marker.color.a, 1);
		Play.near("Map Target Sector", 740f, 463f);
		Assert.Equal("Aye captain, setting new course to sector 150°E, 40°N!", Play.text("Map Target Text"));
		Assert.Equal(1f, Play.find<tk2dTextMesh>("Map Target Text").color.a);

		Player.wait(1f);
		// By 1.25 s the marker is back at scale 1; by 5.5 s the message has faded to half alpha.
		Assert.Equal(1f, marker.scale.x);
		Assert.InRange(marker.color.a, 0.5f, 1f);
		Player.wait(4.25f);
		Assert.Equal(0.5f, Play.find<tk2dTextMesh>("Map Target Text").color.a, 1);

		Play.boat._targetSector = new Vector2(410f, -300f);
		Player.wait(0.1f);
		// A sector at (410,-300) is announced as the home base instead of by coordinates.
		Assert.Equal("Aye captain, setting new course to Midway Home Base!", Play.text("Map Target Text"));
	}

	[Fact]
	public void AClickOnTheMapPlantsTheWaypointFlagThere()
	{
		Play.patrol();
		Player.click(700f, 300f);
		// Outside the map view a click does not put the flag at 700, compared to whole pixels.
		Assert.NotEqual(700f, Play.at("Way Point Flag").x, 0);
		Play.tap("Button Map View");
		// With the screen shaker's x offset at 5, the same click in the map view puts the flag at
		// 705,300: the click plus the offset.
		Play.find<ScreenShaker>("Screen Shaker")._dx = 5f;
		Player.click(700f, 300f);
		Play.near("Way Point Flag", 705f, 300f);
	}

	[Fact]
	public void SystemScreenShowsDayOrNightAndTheHull()
	{
		Play.patrol();
		Play.boat._hullPercent = 87.9f;
		Play.tap("Button System View");
		Assert.Equal("statusschirm", Play.sprite("System View"));
		// 87.9 shows as 87%, so the figure is cut off, not rounded.
		Assert.Equal("87%", Play.text("System Hull"));
		// A warp of 36000 for one second is 10 hours; after it the clock reads 20 and the night
		// art shows.
		Play.find<Session>("Session").setTimeWarp(3600 * 10);
		Player.wait(1f);
		Assert.Equal(20, Play.find<Session>("Session").getClockHours());
		Assert.Equal("statusschirm_n", Play.sprite("System View"));
	}

	[Fact]
	public void WaterTemperatureNeedleFollowsTheModelDownToTheClampAt32()
	{
		Play.patrol();
		// June at the surface: 72 × 0.9 = 64.8 °F, on the middle segment of the needle.
		Assert.Equal(64.8f, new WaterTemperature().getCurrentWaterTemperature(), 2);
		// The needle is checked at 12 − 2.4 × 4.8 = 0.48° about z.
		Assert.Equal(12f - 2.4f * 4.8f, GameObject.Find("System Water Temp").transform.eulerAngles.z, 1);
		float layer = new WaterTemperature().getThermalLayerStartDepth();
		Assert.InRange(layer, 250f, 450f);
		// The thermal layer depth lies within 250–450, and two separate instances give the same
		// value.
		Assert.Equal(layer, new WaterTemperature().getThermalLayerStartDepth());

		Play.boat._currentDepth = Play.boat._depthTarget._depth = layer / 2f;
		// Halfway to the layer, 4.5 is taken off the surface 72 before the 0.9 factor: 67.5 × 0.9
		// = 60.75.
		Assert.Equal((72f - 4.5f) * 0.9f, new WaterTemperature().getCurrentWaterTemperature(), 2);
		Play.boat._currentDepth = Play.boat._depthTarget._depth = 1000f;
		// At a depth of 1000 the temperature is clamped at 32; after one wait the needle reads
		// 49°.
		Assert.Equal(32f, new WaterTemperature().getCurrentWaterTemperature());
		Player.wait(0.1f);
		Assert.Equal(49f, GameObject.Find("System Water Temp").transform.eulerAngles.z, 1);
	}

	[Fact]
	public void DamagedSectionsShowTheirLabelsBackgroundAndBar()
	{
		Play.patrol();
		// These fields are set before the system view opens, and the labels stay hidden until it
		// does.
		systems._midShipStatus = Systems.Status.DAMAGED;
		systems._midShipRepairPercent = 40f;
		systems._deckGunStatus = Systems.Status.REPAIRING;
		Player.wait(0.1f);
		Assert.False(Play.shows("System Midship Text"));
		Play.tap("Button System View");
		Player.wait(0.1f);
		Assert.Equal("damaged-text", Play.sprite("System Midship Text"));
		Assert.Equal("damaged-back", Play.sprite("System Midship Background"));
		Assert.Equal("repairing-bar", Play.sprite("System Midship Bar"));
		// The midship bar uses the repairing sprite, clipped to 0.4 for 40 percent.
		Assert.Equal(0.4f, Play.find<tk2dClippedSprite>("System Midship Bar").clipTopRight.x, 3);
		Assert.Equal("repairing-text", Play.sprite("System Gun Text"));

		systems._midShipStatus = Systems.Status.FLOODED;
		systems._deckGunStatus = Systems.Status.OK;
		Player.wait(0.1f);
		// A flooded section shows only the flooded background, and a section back at OK hides its
		// label.
		Assert.Equal("flooded", Play.sprite("System Midship Background"));
		Assert.False(Play.shows("System Midship Text"));
		Assert.False(Play.shows("System Midship Bar"));
		Assert.False(Play.shows("System Gun Text"));
	}

	[Fact]
	public void TappingALabelMovesTheRepairThereUntilItIsDone()
	{
		Play.patrol();
		systems._midShipStatus = Systems.Status.DAMAGED;
		systems._deckGunStatus = Systems.Status.DAMAGED;
		// At 20 percent per second a section goes from 0 to 100 in 5 s.
		systems._repairPercentPerSecond = 20f;
		Play.tap("Button System View");
		Player.wait(0.1f);
		Play.tap("System Midship Text");
		Assert.Equal(Systems.Status.REPAIRING, systems.getMidShipStatus());
		Player.wait(1f);
		Play.tap("System Gun Text");
		Assert.Equal(Systems.Status.REPAIRING, systems.getDeckGunStatus());
		// Tapping another label moves the repair there. The first section returns to DAMAGED and
		// keeps the roughly 20 percent from its second of repair.
		Assert.Equal(Systems.Status.DAMAGED, systems.getMidShipStatus());
		float kept = systems.getMidShipRepairPercent();
		Assert.InRange(kept, 20f, 22f);
		Player.wait(1f);
		// The kept percent does not grow while that section waits.
		Assert.Equal(kept, systems.getMidShipRepairPercent());
		Player.wait(5f);
		// After 6 s at 20 percent per second the gun is repaired.
		Assert.Equal(Systems.Status.REPAIRED, systems.getDeckGunStatus());

		Play.tap("System Midship Text");
		Player.wait(4.5f);
		// From about 21 percent the midship needs about 4 s more, so after 4.5 s it is repaired
		// and at exactly 100.
		Assert.Equal(Systems.Status.REPAIRED, systems.getMidShipStatus());
		Assert.Equal(100f, systems.getMidShipRepairPercent());
	}

	[Fact]
	public void TheGunLabelGivesNoPriorityUnderWater()
	{
		Play.patrol();
		systems._deckGunStatus = Systems.Status.DAMAGED;
		// At periscope depth, tapping the gun label leaves the gun DAMAGED.
		Play.boat._currentDepth = Play.boat._depthTarget._depth = DepthTarget.PERISCOPE_DEPTH;
		Play.tap("Button System View");
		Player.wait(0.1f);
		Play.tap("System Gun Text");
		Assert.Equal(Systems.Status.DAMAGED, systems.getDeckGunStatus());
	}
}
