using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LaunchShowsTheMainMenuWithScoresVideoButtonMusicAndBanner()
    {
        PlayerPrefs.SetInt("Score", 42);
        PlayerPrefs.SetInt("TotalScore", 300);
        Launch();
        Assert.Equal(GameManager.GameStateManager.MAINMENU, GameManager.GameState);
        Assert.Equal("42", ScoreManager.instance_.menuScore.text);
        Assert.Contains("total score : 300", log.ToString());
        Assert.True(MenuButtonManager.instance_.videoButtonID.videoButton.enabled);
        Assert.True(Find<GameManager>().musicloop.isPlaying);
        Assert.Single(GoogleMobileAd.Banners);
        Assert.True(Engine.ExceptionCount == 0, log.ToString());
    }
}
