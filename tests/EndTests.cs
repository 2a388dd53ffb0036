/*
 * Drives the screens after the hunt through the host's tap and type commands: the calendar, the
 * end screen, the winning trio and the delivery confirmation. Most cases register an order through
 * the form with Order, which also stores the prize that picks the path, then jump straight to a
 * state with SwitchState.
 */
using System;
using UnityEngine;
using Xunit;

public class EndTests : GameTest
{
	[Fact]
	public void CalendarShowsTheDaysCaughtFoundAndTheOthersNot()
	{
		StartHunt(true);
		Do("tap buttonCalendar");
		Assert.Equal("calendar", State);
		Assert.Contains("Day" + today + " shows penguinNotFound", Screen);
		// The check is case-sensitive: "penguinNotFound" passes, while a "foundN" marker for a
		// caught day would fail, so no day is caught yet.
		Assert.DoesNotContain("found", Screen);
		Assert.DoesNotContain("TextDay1:", Screen);

		// Asks the server for a prize for this order directly, outside the game, which records
		// today as caught for the order's client; reopening the calendar then reads it back.
		WWWForm order = new WWWForm();
		order.AddField("order_number", DataManager.GetOrderNumber());
		new WWW(UNDGlobals.baseURL + "orders/select-prize", order);
		Do("tap LaunchARState", "tap buttonCalendar");
		// today is capped at 24, so from the 25th the caught day matches no calendar cell and only
		// the earlier days are checked.
		if (DateTime.Now.Day <= 24)
			Assert.Contains("Day" + today + " shows found" + today, Screen);
		if (today > 1)
			Assert.Contains("Day1 shows penguinNotFound", Screen);
		Do("tap LaunchARState");
		Assert.Equal("ar", State);
	}

	[Fact]
	public void EndScreenShowsThePanelAndSoundOfThePrize()
	{
		Order("CHECK75");
		manager.SwitchState(manager.stateEndGame);
		Assert.Contains("panelWonCheck", Screen);
		Assert.Equal("Sound: win", output[output.Count - 1]);
		Do("tap GoToPromotion");
		Assert.Equal("promotion", State);

		DataManager.SetPrize("CUP");
		manager.SwitchState(manager.stateEndGame);
		Assert.Contains("panelLost", Screen);
		// A prize the game does not know falls back to the lost panel and the lost sound, and logs
		// an error.
		Assert.Contains("Error: Wrong prize (CUP)", output);
		Assert.Equal("Sound: lost", output[output.Count - 1]);
		Do("tap GoToWinningTrio");
		Assert.Equal("winningtrio", State);
	}

	[Fact]
	public void WinningTrioTakesExactlyThreePicksThenLeadsByPrize()
	{
		Order("LOST");
		manager.SwitchState(manager.stateWinningTrio);
		Assert.Contains(UNDGlobals.STR_TRIO_B, Screen);
		Do("tap OK", "tap ShowTextA");
		Assert.Contains("[Tenter ma chance]", Screen);
		Do("tap OK");
		Assert.Contains("[Jouer]", Screen);
		// Validating after only two picks gives the alert that asks for three.
		Do("tap OK", "tap Carotte", "tap Tomate", "tap ClickValidate");
		Assert.Contains(UNDGlobals.STR_THREE, Screen);
		Do("tap OK", "tap Radis", "tap Potiron", "tap ClickValidate");
		Assert.Contains(UNDGlobals.STR_TRIO_OK, Screen);
		Do("tap OK");
		Assert.Equal("promotion", State);

		DataManager.SetPrize("CHECK75");
		manager.SwitchState(manager.stateWinningTrio);
		// With a won cheque, the same screen ends on the confirmation screen instead of the
		// promotion.
		Do("tap OK", "tap ClickValidate", "tap OK");
		Assert.Equal("confirmation", State);
	}

	[Fact]
	public void ConfirmationTakesTheDeliveryCodeThenGoesBackToTheStart()
	{
		Order("CHECK75");
		manager.SwitchState(manager.stateConfirmation);
		// Relaunching on the confirmation screen resumes it from the saved state.
		Launch();
		Assert.Equal("confirmation", State);
		Do("tap ClickConfirmPrize");
		Assert.Contains(UNDGlobals.STR_ENTER_CODE, Screen);
		// An empty code and then a wrong one are each refused with their own alert before the
		// right code is accepted.
		Do("tap OK", "type inputCode abc", "tap ClickConfirmPrize");
		Assert.Contains(UNDGlobals.STR_WRONG_CODE, Screen);
		Do("tap OK", "type inputCode ete", "tap ClickConfirmPrize");
		Assert.Contains("Merci d'avoir joué !", Screen);
		Assert.DoesNotContain("Error", string.Join("\n", output));
		Do("tap OK");
		Assert.Equal("customerornot", State);
		Assert.Null(DataManager.GetOrderNumber());

		// Once the order number is wiped, asking for the confirmation screen opens the form
		// instead.
		manager.SwitchState(manager.stateConfirmation);
		Assert.Equal("form", State);
		Do("tap ClickClose");
		Assert.DoesNotContain("inputClientNumber", Screen);
	}
}
