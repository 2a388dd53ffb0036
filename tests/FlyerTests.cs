/*
 * Follows the flyer from the customer choice: entering it saves the state, starts the object
 * tracker and the song, and hides a black panel after half a second. Leaving it by its close
 * button stops the tracker and the song, closes the penguin's speech bubble and records that the
 * flyer camera was loaded.
 */
using UnityEngine;
using Vuforia;
using Xunit;

public class FlyerTests : GameTest
{
	[Fact]
	public void FlyerShowsCategoriesOpensTheStoreAndLeadsToTheFormOrBack()
	{
		Do("tap OK", "tap ClickFlyer");
		UNDStateFlyer flyer = (UNDStateFlyer)manager.stateFlyer;
		Assert.Equal("flyer", DataManager.GetLastSavedState());
		Assert.True(TrackerManager.Instance.GetTracker<ObjectTracker>().IsActive);
		Assert.Contains("Sound: song", output);
		Assert.True(flyer.panelBlack.activeSelf);
		Do("wait 0.5");
		Assert.False(flyer.panelBlack.activeSelf);

		// The flyer's objects are tapped by name, as tracking would find them, and their texts are
		// read back from the screen.
		Do("tap Foie gras", "tap ClickClose", "tap Aperitif");
		Assert.Equal("flyer", State);
		Assert.Contains("TextFlyerTitle: Foie gras", Screen);
		Assert.Contains("TextFlyerDescription: Foie gras, confits", Screen);
		Do("tap GoToPage");
		Assert.Contains("Open URL: https://www.grocer-shop.example/drive/static-media/public2/zones_edit/landings/redirection_stores.html", output);
		// The penguins object leads to the form as a customer and turns the flyer camera off.
		Do("tap Penguins");
		Assert.Equal("form", State);
		Assert.True(DataManager.IsCustomer());
		Assert.False(flyer.flyerCamera.activeSelf);

		Do("tap ClickClose", "tap ClickFlyer", "wait 0.5", "tap ClickClose");
		Assert.Equal("customerornot", State);
		Assert.False(TrackerManager.Instance.GetTracker<ObjectTracker>().IsActive);
		Assert.False(GameObject.Find("SoundController").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1, GameObject.Find("Phylactere_penguin_table").GetComponent<Animator>().parameters["close"]);
		Assert.True(DataManager.WasFlyerCameraLoaded());
	}
}
