/*
 * Plays the intro, menu, gun select and store scenes through the Run commands of Play, then checks
 * texts, sprites, a gun's angle and the lines Run returns. Waits are split so one ends just short
 * of an expected event and the next just past it, which fixes when the event happens.
 */
using ScreenFaderComponents.Enumerators;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IntroMenuTests : Play
{
    [Fact]
    public void IntroFadesThenLoadsTheMenuWithTheMusicKept()
    {
        // With the promoted app installed no panel opens, and at 2.6 seconds the fade is still
        // running over the splash.
        Run("install com.example.promoapp", "wait 2.6");
        Assert.NotEqual(FadeState.Stop, Named<DefaultScreenFader>("Fader").state);
        Assert.True(Shown("Splash"));
        string music = Run("wait 1.3");
        Assert.False(Shown("Splash"));
        Assert.False(Shown("PromoPanel"));
        Assert.Contains("sound: MenuSound", music);
        Assert.DoesNotContain("analytics", music);
        // The loading text gains a dot every 0.6 seconds and wraps from three dots back to none.
        foreach (string dots in new[] { "Loading.", "Loading..", "Loading...", "Loading", "Loading." })
        {
            Run("wait 0.6");
            Assert.Equal(dots, TextOf("Loading"));
        }
        // The waits so far add up to 8.4 seconds, so the menu loads between 8.4 and 8.7.
        Assert.DoesNotContain("scene 1", Run("wait 1.5"));
        Assert.Contains("scene 1 Menu", Run("wait 0.3"));
        Assert.True(Named<AudioSource>("MenuSound").isPlaying);
        Assert.True(Shown("OtherGames"));
    }

    [Theory]
    [InlineData("OnClickInstall", "Clicked Install | at INTRO | 2", true)]
    [InlineData("OnClickAd", "Clicked Ad | at INTRO | 1", true)]
    [InlineData("OnCloseAd", "Clicked Later | at INTRO | 3", false)]
    public void PromoPanelShowsWhileAdsAreOnAndTheAppIsMissing(string button, string logged, bool opensStore)
    {
        Assert.Contains("flag", Run("pref Ads 1"));
        // Without the app the panel is up by 3.9 seconds; only Install and Ad open the store, and
        // every button closes the panel.
        string shown = Run("wait 3.9");
        Assert.Contains("ads: HideBanner", shown);
        Assert.Contains("analytics: Flying Saucer Ad | Displayed | at INTRO | 1", shown);
        Assert.True(Shown("PromoPanel"));
        string tapped = Run("tap " + button);
        Assert.Contains("analytics: Flying Saucer Ad | " + logged, tapped);
        Assert.Equal(opensStore, tapped.Contains("url: market://details?id=com.example.promoapp"));
        Assert.False(Shown("PromoPanel"));
        // The menu then loads between 7.7 and 8.0 seconds.
        Assert.DoesNotContain("scene 1", Run("wait 3.8"));
        Assert.Contains("scene 1 Menu", Run("wait 0.3"));
    }

    [Fact]
    public void OtherGamesOpensTheGameShownAndWraps()
    {
        // A saved 2 shows the third icon, and each tap opens the game shown and steps on, wrapping
        // from the third game to the first.
        Run("pref OtherGames 2", "load 1");
        Image icon = Named<Image>("Icon");
        Assert.Equal("Game3Icon", icon.sprite.name);
        string tapped = Run("tap otherGames");
        Assert.Contains("sound: ButtonClick", tapped);
        Assert.Contains("analytics: Other Games | Menu | Example Game 3 | 3", tapped);
        Assert.Contains("url: market://details?id=com.example.game3", tapped);
        Assert.Equal("Game1Icon", icon.sprite.name);
        Assert.Contains("Example Game 1 | 1", Run("tap otherGames"));
        Assert.Equal("Game2Icon", icon.sprite.name);
    }

    [Fact]
    public void NotifySendsTheRepeatingReminder()
    {
        Run("load 1");
        Assert.Contains("notification 1: Come Back Hunter | Lets HUNT some DEERS!!! | after 15 s, every 15 s", Run("tap Notify"));
    }

    [Fact]
    public void TextTypesALetterAtATimeThenShowsNext()
    {
        Run("load 1");
        // Read at load, this is the full message, which the typing rebuilds one letter at a time,
        // as the later asserts show.
        string message = TextOf("Story");
        Assert.Contains("sound: TypeSound", Run("wait 0.04"));
        Assert.Equal(message.Substring(0, 1), TextOf("Story"));
        AudioSource typing = Named<AudioSource>("Story");
        Run("wait 0.1");
        Assert.Equal(message.Substring(0, 2), TextOf("Story"));
        Assert.True(typing.isPlaying);
        Assert.False(Shown("Next"));
        Run("wait 4");
        Assert.Equal(message, TextOf("Story"));
        Assert.False(typing.isPlaying);
        Assert.True(Shown("Next"));
    }

    [Fact]
    public void GunSpinsUntilADragTurnsIt()
    {
        Run("load 2", "wait 0.5");
        Transform gun = Named("Gun").transform;
        // By 0.5 seconds the gun faces yaw 270, and the drag brings it to 234, where it still is a
        // second later.
        Assert.Equal(270, gun.eulerAngles.y, 1);
        Run("touch 20");
        Assert.Equal(270 - 6 - 30, gun.eulerAngles.y, 1);
        Run("wait 1");
        Assert.Equal(234, gun.eulerAngles.y, 1);
    }

    [Fact]
    public void StoreShowsTheBalancesAndGoesBack()
    {
        Run("pref CurrentCash 250", "pref MedicsBox 3", "load 6", "wait 0.04");
        Assert.Equal("x 250", TextOf("Coins"));
        Assert.Equal("x 3", TextOf("Medics"));
        Run("pref MedicsBox 2", "wait 0.04");
        Assert.Equal("x 2", TextOf("Medics"));
        // Back goes to whichever scene storeScene names, here 3.
        GameConstant.storeScene = 3;
        Assert.Contains("scene 3 LevelSelection", Run("tap onClickBack"));
    }
}
