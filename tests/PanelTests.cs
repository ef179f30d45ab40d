/*
 * Drives the stat panel and the skill panel from a fresh save made by Start, then checks both the
 * values written to PlayerPrefs and what the panels show. Each test writes levels or points before
 * opening a panel so its first texts already reflect them. The stat numbers below follow one
 * pattern: attack is 10 plus 3 per level, defence 8 plus 2, health 60 plus 10, and every level
 * costs one point.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

// The stat panel and the skill panel.
public class PanelTests
{
    /// <summary>
    /// The panels' results are checked where they are stored, in PlayerPrefs.
    /// </summary>
    private static int Saved(string key) => PlayerPrefs.GetInt(key);

    /// <summary>
    /// Empty, zero and negative input all fall back to 1, and a leading zero is dropped. At level 4
    /// attack is 22 (10 + 4×3), so 21 levels preview 22-&gt;85 (22 + 63), and the cost shows the
    /// amount as a negative.
    /// </summary>
    [Theory]
    [InlineData("", "1", "22->25")]
    [InlineData("0", "1", "22->25")]
    [InlineData("021", "21", "22->85")]
    [InlineData("-3", "1", "22->25")]
    [InlineData("4", "4", "22->34")]
    public void AnAmountBecomesAWholeNumberOfAtLeastOneWithItsPreviewAndCost(string typed, string amount, string preview)
    {
        var game = Start();
        // Only the level is written, so the 22 in the preview is derived from the level and not
        // from a stored attack value.
        PlayerPrefs.SetInt("dogalSaldiriSeviye", 4);
        game.Do("Player karakterOzellikAc");
        game.Do("type saldiriMiktar " + typed);
        // The typed text takes effect only when this handler runs, and the handler also writes the
        // cleaned amount back into the field.
        game.Do("karakterOzellikKisim saldiriDegerGirildi");
        Assert.Equal((amount, preview, "-" + amount), (Get<TMP_InputField>("saldiriMiktar").text, Text("saldiri"), Text("saldiriBedel")));
    }

    [Fact]
    public void UpgradingSpendsPointsAndRebuildsTheBaseStats()
    {
        var game = Start();
        PlayerPrefs.SetInt("ozellikGelistirmePuani", 6);
        game.Do("Player karakterOzellikAc");
        game.Do("type saldiriMiktar 3");
        game.Do("karakterOzellikKisim saldiriDegerGirildi");
        game.Do("karakterOzellikKisim saldiriYukselt");
        // Three levels cost three of the six points and give attack 10 + 3×3 = 19.
        Assert.Equal((3, 3, 19), (Saved("ozellikGelistirmePuani"), Saved("dogalSaldiriSeviye"), Saved("dogalSaldiri")));
        // After the upgrade the preview covers a single level again: 19->22.
        Assert.Equal(("19->22", "3"), (Text("saldiri"), Text("ozellikPuani")));
        Assert.Contains(">19<", Text("ozellikler"));
        // With no amount typed, each of these raises one level: defence 8 + 2 = 10 and health 60 +
        // 10 = 70, leaving one point.
        game.Do("karakterOzellikKisim defansYukselt");
        game.Do("karakterOzellikKisim canYukselt");
        Assert.Equal((1, 1, 10, 1, 70), (Saved("ozellikGelistirmePuani"), Saved("dogalDefansSeviye"), Saved("dogalDefans"), Saved("dogalCanSeviye"), Saved("dogalCan")));
        game.Do("type canMiktar 2");
        game.Do("karakterOzellikKisim canDegerGirildi");
        // Two levels need two points but only one is left, so nothing changes.
        game.Do("karakterOzellikKisim canYukselt");
        Assert.Equal((1, 1, 70), (Saved("ozellikGelistirmePuani"), Saved("dogalCanSeviye"), Saved("dogalCan")));
    }

    [Fact]
    public void ResettingTheStatsRefundsEveryLevel()
    {
        var game = Start();
        PlayerPrefs.SetInt("dogalSaldiriSeviye", 3);
        PlayerPrefs.SetInt("dogalDefansSeviye", 1);
        PlayerPrefs.SetInt("dogalCanSeviye", 2);
        game.Do("Player karakterOzellikAc");
        // Levels 3 + 1 + 2 come back as six points, each level drops to 0, and the base stats
        // return to 10, 8 and 60.
        game.Do("karakterOzellikKisim ozellikSifirla");
        Assert.Equal((6, 0, 0, 0), (Saved("ozellikGelistirmePuani"), Saved("dogalSaldiriSeviye"), Saved("dogalDefansSeviye"), Saved("dogalCanSeviye")));
        Assert.Equal((10, 8, 60), (Saved("dogalSaldiri"), Saved("dogalDefans"), Saved("dogalCan")));
        Assert.Equal("6", Text("ozellikPuani"));
    }

    [Fact]
    public void TheSkillPanelShowsEachSkillAndSwapsOnHover()
    {
        var game = Start();
        PlayerPrefs.SetInt("yetenekGelistirmePuani", 2);
        // Level 7 is skill 2's top (see the table further down), so its button is off, while skill
        // 1 at level 1 can rise with the two points.
        PlayerPrefs.SetInt("yetenek2Seviye", 7);
        game.Do("Player yeteneklerAc");
        Assert.Equal(("Seviye 1/9", "2"), (Text("yetenek1Seviye"), Text("yetenekPuani")));
        Assert.Equal("Saldırı <color=green>+%80 </color>hasar verir.<color=green>10</color> mana kazandırır.", Text("yetenek1Bilgi"));
        Assert.Equal("Saldırı <color=green>+%125 </color>hasar verir.<color=red>-30</color> mana kaybettirir.", Text("yetenek3Bilgi"));
        // 18 matches attack 10 raised by skill 1's 80% bonus.
        Assert.Equal("saldırı <color=red>18</color> Mana <color=blue>10</color>", Text("yetenek1Saldiri"));
        Assert.Equal((true, false), (Get<Button>("yetenek1Yukselt").interactable, Get<Button>("yetenek2Yukselt").interactable));
        Assert.True(Active("yetenek1Seviye") && !Active("yetenek1Bilgi"));
        game.Do("yetenek1 uzerineGelince");
        Assert.True(!Active("yetenek1Seviye") && Active("yetenek1Bilgi"));
        game.Do("yetenek1 uzerindenGidince");
        Assert.True(Active("yetenek1Seviye") && !Active("yetenek1Bilgi"));
    }

    [Fact]
    public void ASkillRisesWithAPointBelowItsTop()
    {
        var game = Start();
        PlayerPrefs.SetInt("yetenekGelistirmePuani", 1);
        game.Do("Player yeteneklerAc");
        // One point lifts skill 1 to level 2, where its attack bonus goes from 80 to 85 and its
        // mana gain stays 10.
        game.Do("yetenek1 yetenekYukselt");
        Assert.Equal((2, 0, 10, 85), (Saved("yetenek1Seviye"), Saved("yetenekGelistirmePuani"), Saved("yetenek1Mana"), Saved("yetenek1SaldiriYuzde")));
        Assert.Equal("Seviye 2/9", Text("yetenek1Seviye"));
        game.Do("yetenek1 yetenekYukselt");
        Assert.Equal(2, Saved("yetenek1Seviye"));
        PlayerPrefs.SetInt("yetenekGelistirmePuani", 1);
        PlayerPrefs.SetInt("yetenek2Seviye", 7);
        // At its top of 7, skill 2 keeps its level and the point is not spent.
        game.Do("yetenek2 yetenekYukselt");
        Assert.Equal((7, 1), (Saved("yetenek2Seviye"), Saved("yetenekGelistirmePuani")));
    }

    [Fact]
    public void EachSkillStopsAtItsTopWithItsLastTableValues()
    {
        var game = Start();
        var tops = new[] { (9, 210, 30), (7, 245, 5), (7, 275, -10), (8, 345, -15), (8, 400, -30) };
        // Only the levels are set; the panel writes the matching table values itself, and the
        // third assert reads them back.
        for (int i = 1; i <= 5; i++) PlayerPrefs.SetInt("yetenek" + i + "Seviye", tops[i - 1].Item1);
        game.Do("Player yeteneklerAc");
        for (int i = 1; i <= 5; i++)
        {
            Assert.Equal($"Seviye {tops[i - 1].Item1}/{tops[i - 1].Item1}", Text("yetenek" + i + "Seviye"));
            Assert.False(Get<Button>("yetenek" + i + "Yukselt").interactable);
            Assert.Equal((tops[i - 1].Item2, tops[i - 1].Item3), (Saved("yetenek" + i + "SaldiriYuzde"), Saved("yetenek" + i + "Mana")));
        }
    }

    [Fact]
    public void ResettingTheSkillsRefundsTheLevelsAboveOne()
    {
        var game = Start();
        // Only levels above 1 are refunded: (3 − 1) + (2 − 1) = 3 points, and every skill goes
        // back to level 1.
        int[] levels = { 3, 1, 1, 2, 1 };
        for (int i = 1; i <= 5; i++) PlayerPrefs.SetInt("yetenek" + i + "Seviye", levels[i - 1]);
        game.Do("Player yeteneklerAc");
        game.Do("Player yetenekSifirla");
        Assert.Equal(3, Saved("yetenekGelistirmePuani"));
        for (int i = 1; i <= 5; i++) Assert.Equal(1, Saved("yetenek" + i + "Seviye"));
        Assert.Equal("Seviye 1/9", Text("yetenek1Seviye"));

        // A save whose skill levels were never written refunds nothing.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("oyunBasladi", "true");
        PlayerPrefs.SetInt("yetenekGelistirmePuani", 2);
        game.Do("Player yetenekSifirla");
        // The points stay at 2, and the reset still writes level 1, shown here for skill 3.
        Assert.Equal((2, 1), (Saved("yetenekGelistirmePuani"), Saved("yetenek3Seviye")));
    }
}
