/*
 * Exercises battles. Commands go through Do to a world group (dusman1 or dusman2) to start a fight
 * or open its info panel, and to playerSavasKisim to pick skills and targets. Turns play out over
 * time, so Until waits for a condition before the asserts run. Results are read from the
 * savasScript fields of the hero and of the enemies a group spawned, together with active states,
 * texts, images, PlayerPrefs and the audio sources on sesler. AssertTheWorldIsBack holds the
 * shared checks for every way a battle can end.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class BattleTests
{
    /// <summary>
    /// The hero's battle script, found on the object playerSavasKisim.
    /// </summary>
    private static savasScript Fighter => Get<savasScript>("playerSavasKisim");
    /// <summary>
    /// The object a group spawned at the given index; once destroyed it compares equal to null.
    /// </summary>
    private static GameObject Enemy(string group, int index) => Get<dusmanScript>(group).uretilenObjeler[index];
    /// <summary>
    /// AudioSources of sesler in component order. The asserts expect 0 to play in the world, 1 in
    /// battle, 2 on a win and 3 on a loss.
    /// </summary>
    private static AudioSource Sound(int index) => Find("sesler").GetComponents<AudioSource>()[index];

    private static Host Battle(string group)
    {
        var game = Start();
        game.Do(group + " savasBaslat");
        return game;
    }

    // The hero's skill on a target, then every living enemy's turn, until the hero may pick again
    // or the battle is decided.
    private static void Turn(Host game, int skill, int target)
    {
        game.Do("playerSavasKisim saldiri" + skill);
        game.Do("playerSavasKisim dusmanSec " + target);
        // The skill buttons coming back mark the hero's next turn, so the wait ends there or when
        // the battle is decided.
        Until(() => Active("yetenekButonlari") || Fighter.kazandi || Fighter.oldu);
    }

    private static void AssertTheWorldIsBack()
    {
        Assert.True(Active("Player") && Active("karakterOzellikler") && Active("normalKisim") && Active("Main Camera"));
        Assert.False(Active("savasKisim") || Active("savasKamera") || Active("playerSavasKisim"));
        Assert.True(Sound(0).isPlaying);
        Assert.False(Sound(1).isPlaying);
    }

    [Fact]
    public void AGroupsLabelShowsNearTheHeroFacingTheCamera()
    {
        Start();
        Assert.True(Active("dusman1Kanvas"));
        Assert.False(Active("dusman2Kanvas"));
        var label = Find("dusman1Kanvas").transform;
        // A dot product above 0.999 allows about 2.6 degrees between the label's forward and the
        // direction to the camera.
        Assert.True(Vector3.Dot(label.forward, (Camera.main.transform.position - label.position).normalized) > 0.999f);
        // Moving the hero near the second group and running one frame is enough to swap which
        // label shows.
        Find("Player").transform.position = new Vector3(14, 0, 12);
        Engine.Frame();
        Assert.True(Active("dusman2Kanvas"));
        Assert.False(Active("dusman1Kanvas"));
    }

    [Fact]
    public void TheInfoPanelShowsTheGroupsEnemiesInsteadOfTheWorld()
    {
        var game = Start();
        game.Do("dusman2 bilgilendirmeKisimAcildi");
        Assert.False(Active("Player") || Active("karakterOzellikler") || Active("normalKisim"));
        Assert.True(Active("bilgilendirmeKisim"));
        // The third entry for dusman2; dusmanBilgi names count from 1.
        Assert.Equal(("ork resmi", "40", "30", "400"), (Get<Image>("dusmanBilgi3Resim").sprite.name,
            Text("dusmanBilgi3Saldiri"), Text("dusmanBilgi3Defans"), Text("dusmanBilgi3Can")));
        game.Do("bilgilendirmeKisim bilgilendirmeKisimKapatildi");
        Assert.True(Active("Player") && Active("karakterOzellikler") && Active("normalKisim"));
        Assert.False(Active("bilgilendirmeKisim"));
        game.Do("dusman1 bilgilendirmeKisimAcildi");
        Assert.Equal(("iskelet resmi", "30"), (Get<Image>("dusmanBilgi1Resim").sprite.name, Text("dusmanBilgi1Can")));
        // dusman1 fills only two entries, so the third stays hidden.
        Assert.False(Active("dusmanBilgi3"));
    }

    [Fact]
    public void StartingABattleSwitchesToItAndSpawnsTheEnemies()
    {
        Battle("dusman1");
        Assert.True(Active("savasKamera") && Active("savasKisim") && Active("playerSavasKisim") && Active("yetenekButonlari"));
        Assert.False(Active("Main Camera") || Active("Player") || Active("dusman1") || Active("karakterOzellikler"));
        Assert.Equal((false, true), (Sound(0).isPlaying, Sound(1).isPlaying));
        // The hero's battle spot, which it is expected to be back on after acting.
        Assert.Equal(new Vector3(100, 0, 110), Fighter.transform.position);
        var enemies = Get<dusmanScript>("dusman1").uretilenObjeler.Select(e => e.GetComponent<savasScript>()).ToList();
        // saldiri, defans and can of each spawned enemy, in spawn order.
        Assert.Equal(new[] { (9, 3, 30f), (11, 4, 25f) }, enemies.Select(e => (e.saldiri, e.defans, e.can)));
        Assert.Equal(new Vector3(100, 0, 100), enemies[1].transform.position);
        // Selectors are named from 1, one for each spawned enemy, while the dusmanSec command
        // counts from 0.
        Assert.Equal((true, true, false), (Find("dusmanSec1").activeSelf, Find("dusmanSec2").activeSelf, Find("dusmanSec3").activeSelf));
        Assert.False(Find("dusmanGosterge3").activeSelf);
    }

    [Fact]
    public void ATurnIsTheHerosHitThenEachLivingEnemysHit()
    {
        var game = Battle("dusman1");
        // saldiri2Buton is not interactable at the start, and saldiri2 is then refused: neither
        // its selected mark nor the target chooser appears.
        Assert.False(Get<Button>("saldiri2Buton").interactable);
        game.Do("playerSavasKisim saldiri2");
        Assert.False(Active("yetenek2Secili") || Active("dusmanSecimKisim"));
        // Pressing and releasing key 1 picks skill 1 just as the button does, and opens the target
        // chooser.
        game.Do("key Alpha1 down");
        game.Do("key Alpha1 up");
        Assert.True(Active("yetenek1Secili") && Active("dusmanSecimKisim"));
        game.Do("playerSavasKisim dusmanSec 0");
        var skeleton = Enemy("dusman1", 0).GetComponent<savasScript>();
        // Waits for the hit to land: 30 less 17 leaves 13.
        Until(() => skeleton.can < 30);
        // attack 10 + 80% = 18 against a block of 1
        Assert.Equal((13f, 10f, "17"), (skeleton.can, Fighter.mana, Text("playerSavasKisimHasar")));
        Until(() => Active("yetenekButonlari"));
        // Each living enemy answers: 5 from the first enemy and 7 from the second, taken from the
        // hero's 60.
        Assert.Equal(60 - 5 - 7, Fighter.can);
        Assert.Equal(new Vector3(100, 0, 110), Fighter.transform.position);
        game.Do("playerSavasKisim dusmanUzerineGelince 1");
        // The tooltip lists the second enemy's spawn stats 11, 4 and 25 in the order saldiri,
        // defans, can, each behind its own sprite index.
        Assert.Equal(("<sprite index=2>11\n<sprite index=0>4\n<sprite index=1>25", "goblin resmi"), (Text("dusmanOzellik"), Get<Image>("dusmanResim").sprite.name));
        // yetenekUzerineGelince counts from 0, so 1 fills the saldiri2 description.
        game.Do("playerSavasKisim yetenekUzerineGelince 1");
        Assert.Equal("Saldırı <color=green>+%100 </color>hasar verir.<color=red>-20</color> mana kaybettirir.", Text("saldiri2Bilgi"));
    }

    [Theory]
    [InlineData(false, 20, 0, 9, 2, 32)]  // enemy, attack above defence 9: block 9/2, twice for attack2
    [InlineData(false, 10, 0, 5, 1, 9)]   // enemy, attack above defence 5: 5/3 is not above 1, block 1
    [InlineData(false, 3, 0, 9, 1, 1)]    // enemy, attack not above defence: block 4 covers it, at least 1
    [InlineData(true, 15, 30, 9, 2, 15)]  // hero: 15 + 30% = 19 against block 4, the multiplier is 1
    [InlineData(true, 6, 100, 20, 1, 2)]  // hero, attack not above defence: 12 against block 10
    public void DamageIsTheAttackLessTheBlockAndAtLeastOne(bool hero, int attack, int percent, int defence, int multiplier, int damage)
    {
        Battle("dusman1");
        var enemy = Enemy("dusman1", 0).GetComponent<savasScript>();
        // The hero's target and skill index are set in every row, so hero rows hit the first enemy
        // with skill index 1.
        var (attacker, target) = hero ? (Fighter, enemy) : (enemy, Fighter);
        (Fighter.hedef, Fighter.secilenSaldiriIndex) = (enemy.gameObject, 1);
        (attacker.saldiri, attacker.yuzde, target.defans) = (attack, percent, defence);
        // The check is on the change in can, so the target's starting value does not matter.
        float before = target.can;
        attacker.saldiriYap(multiplier);
        Assert.Equal(before - damage, target.can);
    }

    [Fact]
    public void ASkillNeedsItsManaAndManaStaysWithinZeroAndAHundred()
    {
        var game = Battle("dusman1");
        // At 15 mana saldiri2 is refused, and at 20 it is accepted along with its button.
        Fighter.mana = 15;
        game.Do("playerSavasKisim saldiri2");
        Assert.False(Active("yetenek2Secili") || Get<Button>("saldiri2Buton").interactable);
        Fighter.mana = 20;
        game.Do("playerSavasKisim saldiri2");
        Assert.True(Active("yetenek2Secili") && Get<Button>("saldiri2Buton").interactable);
        Fighter.hedef = Enemy("dusman1", 0);
        (Fighter.secilenSaldiriIndex, Fighter.mana) = (1, 95);
        // Skill 1 at 95 mana would pass 100 and is held at 100; skill 2 at 5 would drop below 0
        // and is held at 0.
        Fighter.saldiriYap(1);
        Assert.Equal(100, Fighter.mana);
        (Fighter.secilenSaldiriIndex, Fighter.mana) = (2, 5);
        Fighter.saldiriYap(1);
        Assert.Equal(0, Fighter.mana);
    }

    [Fact]
    public void ADeadEnemyIsCountedOnceAndLosesItsTurn()
    {
        var game = Battle("dusman1");
        // The first enemy's 30 falls by 17 each hit: 13 after the first turn and below zero after
        // the second, so it dies before its second attack.
        Turn(game, 1, 0);
        Turn(game, 1, 0);
        Assert.True(Enemy("dusman1", 0) == null);
        // One death is counted, and the battle is not won while the second enemy lives.
        Assert.Equal((1, false), (Fighter.dusmanSayiKontrol, Fighter.kazandi));
        Assert.False(Find("dusmanSec1").activeSelf || Find("dusmanGosterge1").activeSelf);
        // In the second turn only the second enemy's 7 was added.
        Assert.Equal(60 - 5 - 7 - 7, Fighter.can);
        Turn(game, 1, 1);
        // the goblin's third hit is attack2, twice the damage
        Assert.Equal(("attack2", 60 - 5 - 7 - 7 - 14f), (Enemy("dusman1", 1).GetComponent<Animator>().lastTrigger, Fighter.can));
    }

    [Fact]
    public void WinningShowsTheLootSavesItAndTheGroupIsGone()
    {
        var game = Battle("dusman1");
        foreach (var target in new[] { 0, 0, 1, 1 }) Turn(game, 1, target);
        Until(() => Active("kazanmaKisim"));
        // The loot is Miğfer 2 and Eldiven 1, so the third loot entry stays hidden.
        Assert.Equal(("Miğfer 2", "Miğfer 2", "Eldiven 1"), (Get<Image>("ganimet1").sprite.name, Text("ganimet1Isim"), Text("ganimet2Isim")));
        Assert.False(Active("ganimet3"));
        Assert.Equal("Kazanılan Tecrübe:1200", Text("kazanilanTecrube"));
        // The loot is saved under a key equal to its name, the form BagTests uses to own an item,
        // and the group is stored as öldü.
        Assert.Equal(("Miğfer 2", "öldü", 1200), (PlayerPrefs.GetString("Miğfer 2"), PlayerPrefs.GetString("dusman1"), PlayerPrefs.GetInt("kazanilanTecrube")));
        Assert.True(Sound(2).isPlaying);
        game.Do("Player kazanmaKapat Player");
        AssertTheWorldIsBack();
        Assert.False(Active("dusman1") || Active("kazanmaKisim"));
        // One frame lets the character panel show the new level and experience.
        Engine.Frame();
        Assert.Equal(("2", "200/1000"), (Text("karakterSeviye"), Text("tecrube")));
        game.Do("Player cantaAc");
        Assert.Equal("Miğfer 2", Get<Image>("slot0").sprite.name);
        // A new host made after the win still keeps dusman1 inactive.
        new Host();
        Assert.False(Active("dusman1"));
    }

    [Fact]
    public void LosingShowsTheLosePanelAndTheGroupStaysToFightAgain()
    {
        var game = Battle("dusman2");
        Turn(game, 1, 0);
        Until(() => Active("kaybetmeKisim"));
        // The hero's can ends at 0, the lose sound plays and the hero's battle object is hidden.
        Assert.Equal((0f, true, false), (Fighter.can, Sound(3).isPlaying, Active("playerSavasKisim")));
        // Copied before closing, so the old enemies can still be checked after the group is closed
        // and fought again.
        var enemies = Get<dusmanScript>("dusman2").uretilenObjeler.ToList();
        game.Do("Player kaybetmeKapat Player");
        AssertTheWorldIsBack();
        Assert.True(Active("dusman2") && Find("dusman2Savas").activeSelf);
        // Every old enemy compares equal to null, having been destroyed.
        Assert.All(enemies, e => Assert.True(e == null));
        game.Do("dusman2 savasBaslat");
        // Starting again spawns three new living enemies.
        Assert.Equal(3, Get<dusmanScript>("dusman2").uretilenObjeler.Count(e => e != null));
    }

    [Fact]
    public void LeavingABattleBringsTheWorldBack()
    {
        var game = Battle("dusman1");
        // Copied before leaving, so the spawned enemies can be checked after they are gone.
        var enemies = Get<dusmanScript>("dusman1").uretilenObjeler.ToList();
        game.Do("playerSavasKisim savastanCik");
        AssertTheWorldIsBack();
        Assert.True(Active("dusman1"));
        Assert.All(enemies, e => Assert.True(e == null));
    }
}
