/*
 * Loads the menu and credits scenes through Open and checks their buttons. The menu shows the
 * weather, toggles the credits text, starts the island level with the player, and quits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TitleMenuShowsWeatherTogglesCreditsBeginsTheQuestAndQuits()
	{
		Open("menu");
		Assert.True(WeatherHandler.Instance.rain.activeSelf && RenderSettings.fog);
		Assert.True(Drawn("Box: Valkyrs are calling...") && Drawn("Texture: title") && Drawn("#potjam"));
		Assert.False(Drawn("Dank an"));
		Click("Credits");
		Assert.True(Drawn("Dank an"));
		Click("Credits");
		Assert.False(Drawn("Dank an"));

		Click("Begin Quest");
		// Begin Quest is expected to load the island level and turn automatic weather off.
		Assert.Contains("Level: island", Frame.played);
		Assert.False(WeatherHandler.Instance.autoMode);
		Assert.True(Drawn("Label: Sword"));
		Assert.Equal("Hero", GameObject.FindGameObjectWithTag("Player").name);

		Open("menu");
		Click("Abandon Quest");
		Assert.True(Frame.quit);
	}

	[Fact]
	public void CreditsScreenShowsTheCreditsAndQuits()
	{
		Open("credits");
		Assert.True(Drawn("Box: Credits") && Drawn("Texture: title") && Drawn("Jamendo.com"));
		Click("Quit");
		Assert.True(Frame.quit);
	}
}
