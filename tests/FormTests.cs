/*
 * Covers the order form. FillForm stands the player on the Nantes Centre drive, chooses the
 * existing-customer path, types a client number, picks the second dropdown entry and accepts the
 * conditions. Each case then taps Play or another button and reads the alert or state that
 * follows.
 */
using System;
using UnityEngine;
using Xunit;

public class FormTests : GameTest
{
	void FillForm(string clientNumber)
	{
		Do("gps 47.2184 -1.5536", "tap OK", "tap ClickExistingCustomer", "type inputClientNumber " + clientNumber, "pick dropdownDrives 1", "tap toggleConditions");
	}

	[Fact]
	public void FormRegistersTheOrderWithTheNearestDriveThenShowsTheTutorial()
	{
		FillForm("12345");
		Assert.Equal("form", DataManager.GetLastSavedState());
		// The placeholder comes first, then the five nearest drives by distance: from Nantes
		// Centre, Rezé is about 0.0352° × 111195 ≈ 3.9 km away and Nantes Est about 4.3 km, so
		// Rezé comes second.
		Assert.Contains("dropdownDrives (pick 0-5): Sélectionnez un drive | Drive Nantes Centre | Drive Rezé", Screen);
		Do("tap ClickPlay");
		Assert.Equal("tuto", State);
		// The order number is made by the game as a GUID, not typed by the player.
		Assert.True(Guid.TryParse(DataManager.GetOrderNumber(), out _));
		Assert.Equal("12345", DataManager.GetClientNumber());
		Assert.True(DataManager.IsFormDataSaved());
		manager.SwitchState(manager.stateForm);
		Assert.Contains("inputClientNumber (input): 12345", Screen);
	}

	[Fact]
	public void FormRefusesMissingFieldsNoPositionACaughtPenguinAndNoServer()
	{
		FillForm("12");
		Do("tap ClickPlay");
		// The client number "12" is refused with the missing-fields alert, and no order number is
		// saved.
		Assert.Contains("Veuillez remplir tous les champs avant de participer au jeu.", Screen);
		Assert.Null(DataManager.GetOrderNumber());

		Do("tap OK", "type inputClientNumber 777", "gps 0 0", "tap ClickPlay");
		// A position of 0, 0 is refused with the no-location alert.
		Assert.Contains(UNDGlobals.STR_NO_LOCATION_FOR_DRIVES, Screen);

		// Registers client 777 and draws a prize directly on the server, so today counts as caught
		// for that client and the form refuses another hunt.
		WWWForm order = new WWWForm();
		order.AddField("client_number", "777");
		order.AddField("order_number", "caught-777");
		order.AddField("drive_id", 1);
		new WWW(UNDGlobals.baseURL + "orders", order);
		new WWW(UNDGlobals.baseURL + "orders/select-prize", order);
		Do("tap OK", "gps 47.2184 -1.5536", "tap ClickPlay");
		Assert.Contains(UNDGlobals.STR_PENGUIN_NO_MORE_AVAILABLE, Screen);
		Assert.Equal("form", State);

		string server = UNDGlobals.baseURL;
		// A server address the game can't reach gives the connection error and keeps the form; the
		// address is put back right after the tap.
		UNDGlobals.baseURL = "http://127.0.0.1:9/api/v2/";
		Do("tap OK", "type inputClientNumber 888", "tap ClickPlay");
		UNDGlobals.baseURL = server;
		Assert.Contains(UNDGlobals.STR_CONNEXION_ERROR, Screen);
		Assert.Equal("form", State);
	}

	[Fact]
	public void FormClosesOpensTheConditionsAndGoesBackToTheIntroOnResume()
	{
		FillForm("12345");
		Do("tap ClickConditions");
		Assert.Contains("Open URL: https://conditions.example/easter/conditions.pdf", output);
		// Pausing and resuming restarts the intro, which after 2 s returns to the saved form
		// screen.
		Do("pause", "resume");
		Assert.Equal("intro", State);
		Do("wait 2");
		Assert.Equal("form", State);
		Do("tap ClickClose");
		Assert.Equal("customerornot", State);
	}
}
