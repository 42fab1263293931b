using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Start;

public class MenuTests
{
    [Fact]
    public void StartMenuShowsAndRebindsTheKeysSetsTheVolumeAndPlaysTheScrollbarsMode()
    {
        Open(0);
        Run("wait 1");
        StartMenu menu = Find<StartMenu>();
        Assert.Equal(new[] { "Z", "Q", "D", "S", "E", "UpArrow", "LeftArrow", "RightArrow", "DownArrow", "RightShift" }, menu.commands.Select(c => c.text));

        Run("click StartMenu Settings");
        Assert.True(menu.panelSettings.activeSelf && !menu.panelMenu.activeSelf);
        Run("click StartMenu CloseSettings", "click StartMenu HowToPlay");
        Assert.True(menu.panelHowToPlay.activeSelf && !menu.panelMenu.activeSelf);
        Run("click StartMenu CloseHowToPlay", "click StartMenu Volume 0.1");
        Assert.True(!menu.panelHowToPlay.activeSelf && menu.panelMenu.activeSelf);
        Assert.Equal(-20, Scenes.mixer.floats["MainVolume"], 3);

        Run("click StartMenu ChangeControls 0");
        Assert.True(menu.panelBlackout.activeSelf);
        Run("hold A 1", "wait 2");
        Assert.Equal("A", menu.commands[0].text);
        Assert.False(menu.panelBlackout.activeSelf);

        Run("scroll 0.8", "click StartMenu Play", "wait 1");
        Assert.Equal(1, Find<MazeManager>().mode);
        Assert.Equal(KeyCode.A, Player(1).up);
    }

    [Fact]
    public void EscapeOpensTheOptionsAndFadesTheMusicThenClosesThemAndFadesBack()
    {
        Game();
        Game game = Find<Game>();
        AudioSource[] music = Find<MusicClass>().GetComponents<AudioSource>();

        Run("hold Escape 1", "wait 30");
        Assert.True(game.optionsPanel.activeSelf);
        Assert.All(music.Take(2), source => Assert.InRange(source.volume, 0.079f, 0.101f));

        Run("hold Escape 1", "wait 30");
        Assert.False(game.optionsPanel.activeSelf);
        Assert.All(music.Take(2), source => Assert.InRange(source.volume, 0.499f, 0.521f));

        Run("hold Escape 1", "click Game CloseOptions");
        Assert.False(game.optionsPanel.activeSelf);
        Run("click Game MainScreen");
        Assert.NotNull(Find<StartMenu>());
        Run("click StartMenu Play", "click Game Exitgame");
        Assert.True(Host.quit);
    }

    [Fact]
    public void EndMenuNamesTheWinnerAndLeads()
    {
        Open(0);
        PlayerPrefs.SetInt("Winner", 1);
        Open(2);
        Assert.Equal("Player 2 won the game", Find<EndMenu>().winText.text);
        Run("click EndMenu MainScreen");
        Assert.NotNull(Find<StartMenu>());

        Open(2);
        Run("click EndMenu Exitgame");
        Assert.True(Host.quit);
    }

    [Fact]
    public void OneMusicObjectLivesAcrossScenesAndPlaysPausesStopsAndSetsItsVolumes()
    {
        Game();
        Run("click Game MainScreen");
        Assert.Single(Host.Objects, o => o.tag == "Music");
        AudioSource[] music = Find<MusicClass>().GetComponents<AudioSource>();

        Run("click Music PlayMusic");
        Assert.True(music[0].isPlaying && music[1].isPlaying);
        Run("click Music PauseMusic");
        Assert.False(music[0].isPlaying || music[1].isPlaying);
        Run("click Music PlayMusic", "click Music StopMusic");
        Assert.False(music[0].isPlaying || music[1].isPlaying);
        Run("click Music SetAigu 0.3", "click Music SetGrave 0.2");
        Assert.Equal(new[] { 0.3f, 0.2f }, music.Take(2).Select(s => s.volume));
    }
}
