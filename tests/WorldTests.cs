/*
 * Drives the scene through Start, frames and named input commands, and checks the saved values,
 * the HUD, movement, the camera, the panels, sound and the menu actions. Start always begins from
 * an empty save. Each test therefore sees the seeded first-start values unless it writes others
 * before running frames or building a new Host.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class WorldTests
{
    /// <summary>
    /// The sources on sesler in order: 0 to 3 follow the music slider, 4 and 5 follow the game
    /// slider, and 4 plays when a panel opens.
    /// </summary>
    private static AudioSource Sound(int index) => Find("sesler").GetComponents<AudioSource>()[index];

    [Fact]
    public void FirstStartSeedsTheSavedValuesAndTheHudShowsThem()
    {
        Start();
        Assert.Equal(1, PlayerPrefs.GetInt("karakterSeviye"));
        for (int i = 1; i <= 5; i++) Assert.Equal(1, PlayerPrefs.GetInt("yetenek" + i + "Seviye"));
        // The base stats are seeded as attack 10, defence 8 and health 60, and the HUD line below
        // shows the same numbers.
        Assert.Equal((10, 8, 60), (PlayerPrefs.GetInt("dogalSaldiri"), PlayerPrefs.GetInt("dogalDefans"), PlayerPrefs.GetInt("dogalCan")));
        Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("ozellikGelistirmePuani"), PlayerPrefs.GetInt("yetenekGelistirmePuani"), PlayerPrefs.GetInt("kazanilanTecrube")));
        Assert.Equal("<sprite index=2><color=red>10</color>\n<sprite index=0><color=orange>8</color>\n<sprite index=1><color=green>60</color>", Text("ozellikler"));
        Assert.Equal(("1", "0/1000", 0f), (Text("karakterSeviye"), Text("tecrube"), Get<Image>("tecrubeBar").fillAmount));
        Assert.True(Active("dusman1") && Active("dusman2"));
        Assert.Equal((0.25f, 0.1f), (Get<Slider>("oyunSesi").value, Get<Slider>("muzikSesi").value));
    }

    [Fact]
    public void AGroupSavedAsDefeatedStartsHidden()
    {
        Start();
        PlayerPrefs.SetString("dusman2", "öldü");
        // A second Host loads the scene again without clearing the save, so the defeated mark
        // written above is read on load.
        new Host();
        Assert.True(Active("dusman1"));
        Assert.False(Active("dusman2"));
    }

    [Fact]
    public void ExperienceBecomesLevelsAndPoints()
    {
        Start();
        PlayerPrefs.SetInt("kazanilanTecrube", 2300);
        Engine.Frame();
        Engine.Frame();
        // 2300 experience gives two levels and leaves 300. Each level adds 5 stat points and 1
        // skill point (10 and 2), and the bar fills 300/1000 = 0.3.
        Assert.Equal((3, 300, 10, 2), (PlayerPrefs.GetInt("karakterSeviye"), PlayerPrefs.GetInt("kazanilanTecrube"),
            PlayerPrefs.GetInt("ozellikGelistirmePuani"), PlayerPrefs.GetInt("yetenekGelistirmePuani")));
        Assert.Equal(("3", "300/1000", 0.3f), (Text("karakterSeviye"), Text("tecrube"), Get<Image>("tecrubeBar").fillAmount));
    }

    [Fact]
    public void ALevelTakesExactlyAThousand()
    {
        Start();
        PlayerPrefs.SetInt("kazanilanTecrube", 999);
        Engine.Frame();
        Assert.Equal((1, 999), (PlayerPrefs.GetInt("karakterSeviye"), PlayerPrefs.GetInt("kazanilanTecrube")));
        PlayerPrefs.SetInt("kazanilanTecrube", 1000);
        Engine.Frame();
        // 999 is one short, so the level stays; exactly 1000 levels up and leaves 0.
        Assert.Equal((2, 0), (PlayerPrefs.GetInt("karakterSeviye"), PlayerPrefs.GetInt("kazanilanTecrube")));
    }

    [Fact]
    public void WalkingSetsTheSpeedTurnsTheModelAndTheCameraFollows()
    {
        var game = Start();
        var animator = Get<Animator>("Player");
        Find("Player").transform.position = new Vector3(3, 0, 0);
        game.Do("axis Horizontal 1");
        game.Do("axis Vertical 1");
        game.Wait(1);
        // Speed is 2 while walking, 5 with Shift held, and -1 once both axes are released.
        Assert.Equal(2, animator.GetFloat("hiz"), 2);
        // the camera's direction, pitched down 15 degrees, flattened: atan(1 / cos 15)
        Assert.Equal(46.0, Find("model").transform.eulerAngles.y, 0);
        // The camera keeps its offset (0, 3, -6) from the player at (3, 0, 0).
        Assert.Equal(new Vector3(3, 3, -6), Find("Main Camera").transform.position);
        game.Do("key LeftShift down");
        game.Wait(1);
        Assert.Equal(5, animator.GetFloat("hiz"), 2);
        game.Do("axis Horizontal 0");
        game.Do("axis Vertical 0");
        Assert.Equal(-1, animator.GetFloat("hiz"));
    }

    [Fact]
    public void TheCameraTurnsWithTheRightButtonAndZoomsWithinLimits()
    {
        var game = Start();
        var camera = Find("Main Camera").transform;
        game.Do("axis Mouse X 10");
        Assert.Equal(0, camera.eulerAngles.y, 3);
        game.Do("mouse 1 down");
        // Mouse movement turns the camera only while button 1 is held.
        Assert.Equal(10, camera.eulerAngles.y, 3);
        // The camera circles the player at distance 6 and height 3, so yaw 10 places it at (-6 sin
        // 10°, 3, -6 cos 10°).
        Assert.Equal(new Vector3(-6 * System.MathF.Sin(10 * Mathf.Deg2Rad), 3, -6 * System.MathF.Cos(10 * Mathf.Deg2Rad)), camera.position);
        game.Do("axis Mouse X 0");
        game.Do("axis Mouse ScrollWheel 1");
        // One scroll step gives 25 at once. Held for half a second it reaches 20, and scrolling
        // back reaches 40; these are the two limits the test name refers to.
        Assert.Equal(25, Camera.main.fieldOfView);
        game.Wait(0.5f);
        Assert.Equal(20, Camera.main.fieldOfView);
        game.Do("axis Mouse ScrollWheel -1");
        game.Wait(0.5f);
        Assert.Equal(40, Camera.main.fieldOfView);
    }

    [Theory]
    [InlineData("Player cantaAc", "Player cantaKapat", "cantaKisim")]
    [InlineData("Player karakterOzellikAc", "Player karakterOzellikKapat", "karakterOzellikKisim")]
    [InlineData("Player yeteneklerAc", "Player yeteneklerKapat", "yetenekKisim")]
    [InlineData("sesler ayarlarKisimAc", "sesler ayarlarKisimKapat", "ayarlarKisim")]
    public void APanelCoversTheHudWithAClick(string open, string close, string panel)
    {
        var game = Start();
        game.Do(open);
        Assert.True(Active(panel));
        // Every panel hides the HUD while it is open and plays source 4.
        Assert.False(Active("karakterOzellikler"));
        Assert.True(Sound(4).isPlaying);
        game.Do(close);
        Assert.False(Active(panel));
        Assert.True(Active("karakterOzellikler"));
    }

    [Fact]
    public void TheSlidersSetTheVolumes()
    {
        var game = Start();
        game.Do("slider muzikSesi 0.5");
        game.Do("slider oyunSesi 0.7");
        for (int i = 0; i < 6; i++) Assert.Equal(i < 4 ? 0.5f : 0.7f, Sound(i).volume);
        game.Do("dusman1 savasBaslat");
        game.Do("slider oyunSesi 0.3");
        // Sources in the combat UI and on the spawned skeleton keep 0.7, the game volume when the
        // fight began, after the slider moves to 0.3.
        Assert.All(Find("playerSavasKisim").GetComponents<AudioSource>(), s => Assert.Equal(0.7f, s.volume));
        Assert.All(Find("iskelet(Clone)").GetComponents<AudioSource>(), s => Assert.Equal(0.7f, s.volume));
    }

    [Fact]
    public void ResetErasesTheSavesAndLoadsTheSceneAgain()
    {
        var game = Start();
        PlayerPrefs.SetInt("kazanilanTecrube", 500);
        PlayerPrefs.SetString("dusman1", "öldü");
        var before = Find("Player");
        game.Do("sesler sifirla");
        // Unity's equality reports a destroyed object as null, which shows the old Player was
        // removed with the reload.
        Assert.True(before == null);
        Assert.NotSame(before, Find("Player"));
        // The erased save is seeded again: experience 0, attack 10 and the started flag "true".
        Assert.Equal((0, 10, "true"), (PlayerPrefs.GetInt("kazanilanTecrube"), PlayerPrefs.GetInt("dogalSaldiri"), PlayerPrefs.GetString("oyunBasladi")));
        Assert.True(Active("dusman1"));
        Assert.Equal("0/1000", Text("tecrube"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        var game = Start();
        game.Do("sesler cik");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void TheDropdownSampleShowsTheSelectionOrAsksForOne()
    {
        var game = Start();
        game.Do("DropdownSample OnButtonClick");
        // With no choice made the button reports an error; after choosing 2 and 0, both values are
        // listed.
        Assert.Equal("Error: Please make a selection", Text("secilenDegerler"));
        game.Do("choose dropdown 2");
        game.Do("choose dropdownPlaceholder 0");
        game.Do("DropdownSample OnButtonClick");
        Assert.Equal("Selected values:\n2 - 0", Text("secilenDegerler"));
    }
}
