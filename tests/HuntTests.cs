/*
 * Plays the AR hunt with gps and tap commands. StartHunt goes through the tutorial and the Santa
 * animation, and CatchOne walks next to the first objective not yet found and taps the penguin of
 * the day, whose name is built from today. Customers end with a drawn prize and the end screen,
 * non-customers on the replay-order screen, and relaunches resume from the saved objectives.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class HuntTests : GameTest
{
	static readonly string penguin = "Penguin" + today;

	/// <summary>Walks to 22 m of the selected objective, waits for the penguin and taps it.</summary>
	void CatchOne()
	{
		Objective objective = DataManager.GetObjectives().First(o => !o.found);
		Do(FormattableString.Invariant($"gps {objective.coordinate.lat + 0.0002} {objective.coordinate.lng}"));
		Assert.Contains(UNDGlobals.STR_COLLECTIBLE_NEAR, Screen);
		Do("tap OK", "wait 3.5", "tap " + penguin, "wait 1.5");
	}

	void PrizeWonAndNextLeadsToTheEndScreen()
	{
		// These are the two prizes the server draws from.
		Assert.Contains(DataManager.GetPrize(), new[] { "LOST", "CHECK75" });
		Do("tap buttonNext");
		Assert.Equal("endgame", State);
	}

	[Fact]
	public void CustomerHuntCatchesEveryPenguinWinsAPrizeAndReachesTheEndScreen()
	{
		// Runs this hunt under a culture whose decimal separator is a comma, while the gps
		// commands stay in invariant format.
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		StartHunt(true);
		Assert.Equal("ar", State);
		Assert.Contains("Sound: santa", output);
		Assert.True(DataManager.IsSantaAlreadyPlayed());
		int count = DataManager.GetObjectives().Count;
		Assert.InRange(count, 2, 4);
		Assert.Contains("labelDistance: ", Screen);
		Assert.Contains("buttonCalendar", Screen);
		// Every catch but the last makes the penguin run away to the next objective and fills
		// piece i; the last catch is left for after the loop.
		for (int i = 1; i < count; i++)
		{
			CatchOne();
			Assert.Contains(UNDGlobals.STR_PENGUIN_RUN_AWAY, Screen);
			Do("tap OK");
			Assert.Equal(i, DataManager.GetObjectives().Count(o => o.found));
			Assert.Contains("Piece" + i + " shows textureFull", Screen);
		}
		// The last catch ends the hunt, and the prize appears after 3 s.
		CatchOne();
		Do("wait 3");
		PrizeWonAndNextLeadsToTheEndScreen();
	}

	[Fact]
	public void NonCustomerHuntEndsOnTheReplayOrderScreen()
	{
		StartHunt(false);
		Assert.DoesNotContain("buttonCalendar", Screen);
		while (DataManager.GetObjectives().Any(o => !o.found))
		{
			CatchOne();
			Do("tap OK");
		}
		Do("wait 3", "tap buttonNext");
		// A non-customer's hunt draws no prize, so the prize stays empty.
		Assert.Equal("", DataManager.GetPrize());
		Assert.Equal("replayorder", State);
	}

	[Fact]
	public void DistanceLabelAndCompassFollowTheGps()
	{
		StartHunt(false);
		Objective objective = DataManager.GetObjectives()[0];
		// 0.002° of longitude east of the objective, near 47.2° latitude, is 0.002 × 111195 ×
		// cos(47.2°) ≈ 151 m, hence the range 150 to 152, which leaves room for the objective's
		// random latitude.
		Do(FormattableString.Invariant($"gps {objective.coordinate.lat} {objective.coordinate.lng + 0.002}"), "wait 3");
		Assert.InRange(int.Parse(((UNDStateAR)manager.stateAR).labelDistance.text.TrimEnd('m')), 150, 152);
		Assert.Contains("compassIndicator turned to 90°", Screen);
		// 0.01° of latitude is about 1112 m, beyond 500 m, where the label shows a bound instead
		// of a number.
		Do(FormattableString.Invariant($"gps {objective.coordinate.lat + 0.01} {objective.coordinate.lng}"));
		Assert.Contains("labelDistance: > 500m", Screen);
	}

	[Fact]
	public void DistanceAndBearingBetweenCoordinates()
	{
		Coordinate from = new Coordinate { lat = 45, lng = 0 };
		// 0.01° of latitude gives 1.112, so the distance is in kilometres; bearings run clockwise
		// from north: east 90, south 180, west 270.
		Assert.Equal(1.112, UNDGlobals.GetDistanceBetween2Coords(from, new Coordinate { lat = 45.01, lng = 0 }), 3);
		Assert.Equal(90, UNDGlobals.AngleFromCoordinate(from, new Coordinate { lat = 45, lng = 0.01 }), 1);
		Assert.Equal(180, UNDGlobals.AngleFromCoordinate(from, new Coordinate { lat = 44.99, lng = 0 }), 1);
		Assert.Equal(270, UNDGlobals.AngleFromCoordinate(from, new Coordinate { lat = 45, lng = -0.01 }), 1);
	}

	[Fact]
	public void RelaunchMidHuntResumesTheFoundPiecesWithoutTheSanta()
	{
		StartHunt(false);
		CatchOne();
		Do("tap OK");
		Launch();
		Do("wait 2");
		Assert.Equal("ar", State);
		// After a relaunch the intro's 2 s pass and the hunt resumes straight in AR, without
		// replaying the Santa.
		Assert.DoesNotContain("Santa", Screen);
		Assert.Contains("Piece1 shows textureFull", Screen);
		Assert.Contains("Piece2 shows textureEmpty", Screen);
		Assert.Contains("Looking for objective 1", output);
	}

	[Fact]
	public void RelaunchWithEveryPieceFoundLetsThePenguinOfTheDayGiveThePrize()
	{
		StartHunt(true);
		var objectives = DataManager.GetObjectives();
		// Marking every objective found and saving them stands for a hunt whose pieces were all
		// collected before the relaunch.
		objectives.ForEach(o => o.found = true);
		DataManager.SetObjectives(objectives);
		Launch();
		Do("wait 2", "tap " + penguin, "wait 4.5");
		PrizeWonAndNextLeadsToTheEndScreen();
	}

	[Fact]
	public void HuntMovesThePenguinsOpensHelpAndCalendarAndQuits()
	{
		StartHunt(true);
		CatchOne();
		Do("tap OK");
		var before = DataManager.GetObjectives();
		Do("tap GenerateNewCoordinates");
		Assert.Contains(UNDGlobals.STR_NEW_COORDS, Screen);
		var after = DataManager.GetObjectives();
		// The found first objective keeps its place; only the objectives not found get new
		// coordinates.
		Assert.Equal(before[0].coordinate.lat, after[0].coordinate.lat);
		Assert.NotEqual(before[1].coordinate.lat, after[1].coordinate.lat);
		Do("tap OK", "tap Piece1", "tap Piece2");
		UNDStateAR ar = (UNDStateAR)manager.stateAR;
		// Tapping a second piece moves the circle from the first piece to it.
		Assert.Equal(new[] { false, true }, new[] { ar.objectiveButtons[0], ar.objectiveButtons[1] }.Select(b => b.GetComponent<UNDButtonEggPiece>().isCircled));
		Do("tap ShowHelpPopup");
		Assert.Equal("tuto", State);
		Do("tap button1", "tap button2", "tap buttonCalendar");
		Assert.Equal("calendar", State);
		Do("tap LaunchARState", "tap GoBackToFirstState");
		Assert.Equal("customerornot", State);
		// Going back to the first state wipes the hunt's objectives.
		Assert.Null(DataManager.GetObjectives());
	}
}
