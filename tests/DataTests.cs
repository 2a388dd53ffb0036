/*
 * Checks the saved data on its own: one objective comes back from SetObjectives with all four
 * fields, and DeleteAll removes objectives but keeps the stored app version, so only a changed
 * Application.version counts as new.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	[Fact]
	public void SavedObjectivesLoadBackAndDeleteAllKeepsTheAppVersion()
	{
		Assert.Null(DataManager.GetObjectives());
		DataManager.SetObjectives(new List<Objective> { new Objective { coordinate = new Coordinate { lat = 47.5, lng = -1.25 }, number = 1, found = true } });
		Objective saved = DataManager.GetObjectives()[0];
		Assert.Equal(new object[] { 47.5, -1.25, 1, true }, new object[] { saved.coordinate.lat, saved.coordinate.lng, saved.number, saved.found });

		DataManager.DeleteAll();
		Assert.Null(DataManager.GetObjectives());
		Assert.False(DataManager.IsNewAppVersion());
		Application.version = "2.0";
		Assert.True(DataManager.IsNewAppVersion());
		// Application.version is static and shared by every test in the process, so it is set back
		// to 1.0 here.
		Application.version = "1.0";
	}
}
