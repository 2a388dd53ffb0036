/*
 * Checks the start of the game: the two-second intro with Facebook and location services started,
 * the last saved screen resumed on relaunch, the three choices of the first screen, nested alerts,
 * the two tutorial pages and the buttons that wipe the data and return to the start.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LaunchShowsTheIntroForTwoSecondsThenTheCustomerChoice()
	{
		// The constructor has already launched once; building again and running 1.9 s, then 0.2 s
		// more, brackets the 2 s intro.
		manager = Host.Build();
		Scene.Run(1.9f);
		Assert.Equal("intro", State);
		Assert.True(FB.IsInitialized);
		Assert.Equal(LocationServiceStatus.Running, Input.location.status);
		Scene.Run(0.2f);
		Assert.Equal("customerornot", State);
		Assert.Contains("Trouvez les pingouins !", Screen);
		Assert.Contains("[Suivant]", Screen);
	}

	[Fact]
	public void RelaunchResumesTheSavedScreenUnlessTheAppVersionChanged()
	{
		Do("tap OK", "tap ClickExistingCustomer");
		Launch();
		Assert.Equal("form", State);
		Do("tap ClickClose", "tap ClickNotCustomer", "tap button1", "tap button2");
		Launch();
		Assert.Equal("ar", State);
		manager.SwitchState(manager.stateWinningTrio);
		Launch();
		Assert.Equal("winningtrio", State);

		// A changed app version discards the saved screen and order, so the relaunch starts over;
		// the version is set back before asserting because later cases share it.
		Application.version = "2.0";
		Launch();
		Application.version = "1.0";
		Assert.Equal("customerornot", State);
		Assert.Null(DataManager.GetOrderNumber());
	}

	[Fact]
	public void CustomerChoiceLeadsToTheFormTheTutorialOrTheFlyer()
	{
		Do("tap ClickFlyer");
		Assert.Equal("flyer", State);
		Do("tap ClickClose", "tap ClickExistingCustomer");
		Assert.Equal("form", State);
		Assert.True(DataManager.IsCustomer());
		Do("tap ClickClose", "tap ClickNotCustomer");
		Assert.Equal("tuto", State);
		Assert.False(DataManager.IsCustomer());
		// The non-customer path stores the fixed order number NOT_CUSTOMER.
		Assert.Equal("NOT_CUSTOMER", DataManager.GetOrderNumber());
	}

	[Fact]
	public void AnAlertShownFromTheCloseOfAnotherRunsItsOwnCallback()
	{
		bool closed = false;
		Do("tap OK");
		UNDGlobals.ShowAlert("A", delegate { UNDGlobals.ShowAlert("B", delegate { closed = true; }); });
		// The first OK closes A and runs its callback, which opens B; the second OK closes B, and
		// only B's own callback sets closed.
		Do("tap OK", "tap OK");
		Assert.True(closed);
	}

	[Fact]
	public void TutorialShowsTwoPagesThenTheHunt()
	{
		Do("tap ClickNotCustomer");
		Assert.Contains("button1", Screen);
		Do("tap button1");
		Assert.Equal("tuto", State);
		Assert.Contains("button2", Screen);
		Assert.DoesNotContain("button1", Screen);
		Do("tap button2");
		Assert.Equal("ar", State);
	}

	[Fact]
	public void PromotionAndReplayOrderGoBackToTheStartWithDataWiped()
	{
		Do("tap ClickNotCustomer");
		manager.SwitchState(manager.stateReplayOrder);
		Do("tap GoToWebsite");
		Assert.Contains("GoToWebsite: Commander", Screen);
		Assert.Contains("Open URL: https://drive.example/", output);
		Do("tap GoBackToFirstState");
		Assert.Equal("customerornot", State);
		Assert.Null(DataManager.GetOrderNumber());

		Do("tap ClickExistingCustomer");
		manager.SwitchState(manager.statePromotion);
		Do("tap GoBackToFirstState");
		Assert.Equal("customerornot", State);
		Assert.False(DataManager.IsCustomer());
		// A relaunch after the wipe also starts on the customer choice, so the saved screen was
		// cleared too.
		Launch();
		Assert.Equal("customerornot", State);
	}
}
