/*
 * Exercises the bag screen. Each test starts a game with Start and stores owned and equipped items
 * in PlayerPrefs. It then opens the bag with the Player cantaAc command and sends cantaKisim
 * commands through Do. Results are read back from the sprites and colours of named Image objects,
 * the esyaOzellik text and stored PlayerPrefs values. An item is owned when a key equal to its
 * name is stored, and equipped when it is stored under a "Kullanilan ...:" key. Double clicks
 * depend on timing, which game.Wait can split.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class BagTests
{
    // A first start that owns two helmets, the tier 4 one equipped, with the bag open.
    private static Host OpenBag()
    {
        var game = Start();
        PlayerPrefs.SetString("Miğfer 2", "Miğfer 2");
        PlayerPrefs.SetString("Miğfer 4", "Miğfer 4");
        // The key is spelled Migfer without the ğ of the item names, and later asserts read this
        // same key back.
        PlayerPrefs.SetString("Kullanilan Migfer:", "Miğfer 4");
        // The bag is opened only after the prefs are written, so it finds both owned Miğfer items
        // and the equipped one.
        game.Do("Player cantaAc");
        return game;
    }

    private static Image Image(string name) => Get<Image>(name);
    /// <summary>
    /// Gives null when the image has no sprite, which is how an empty slot is checked.
    /// </summary>
    private static string Sprite(string name) => Image(name).sprite?.name;

    [Fact]
    public void TheBagShowsTheChosenTabTheEquippedItemsAndTheOwnedOnes()
    {
        var game = OpenBag();
        // Yellow marks the open tab and its frame; the other tab stays white.
        Assert.Equal(Color.yellow, Image("kaskSekme").color);
        Assert.Equal(Color.yellow, Image("kaskCerceve").color);
        Assert.Equal(Color.white, Image("zirhSekme").color);
        Assert.Equal(("Miğfer 4", Color.white), (Sprite("miğfer"), Image("miğfer").color));
        // Nothing is equipped in the zırh place, so it shows the boş zırh sprite with alpha 32,
        // which divided by 255 is about 0.125.
        Assert.Equal(("boş zırh", (Color)new Color32(255, 255, 255, 32)), (Sprite("zırh"), Image("zırh").color));
        // Owned items fill slots from slot0 at full alpha. Miğfer 4 is equipped and takes no slot,
        // so slot1 has no sprite and is transparent.
        Assert.Equal(("Miğfer 2", 1f), (Sprite("slot0"), Image("slot0").color.a));
        Assert.Equal((null, 0f), (Sprite("slot1"), Image("slot1").color.a));
        // No zirh item is owned, so switching to the zirh tab empties slot0.
        game.Do("cantaKisim zirhlariGoster");
        Assert.Equal((Color.yellow, Color.yellow, Color.white), (Image("zirhSekme").color, Image("zirhCerceve").color, Image("kaskSekme").color));
        Assert.Null(Sprite("slot0"));
    }

    [Fact]
    public void HoveringAnItemShowsItsNameAndStat()
    {
        var game = OpenBag();
        // The number after a command counts from 0, so slotUzerineGelince 0 is slot0.
        game.Do("cantaKisim slotUzerineGelince 0");
        Assert.True(Active("ozellikArkaplan"));
        Assert.Equal("Miğfer 2\n+50 saldırı", Text("esyaOzellik"));
        game.Do("cantaKisim slotUzerindenGidince");
        Assert.False(Active("ozellikArkaplan"));
        // kullanilanEsyaUzerineGelince takes an equipped place: 0 is the Miğfer place, which holds
        // Miğfer 4 at +125.
        game.Do("cantaKisim kullanilanEsyaUzerineGelince 0");
        Assert.Equal("Miğfer 4\n+125 saldırı", Text("esyaOzellik"));
        game.Do("cantaKisim kullanilacakEkipmanUzerindenGitme");
        // Nothing is equipped at place 1, so hovering it leaves the panel hidden.
        game.Do("cantaKisim kullanilanEsyaUzerineGelince 1");
        Assert.False(Active("ozellikArkaplan"));
    }

    [Fact]
    public void EveryEquippedItemAddsItsTableValueToItsStat()
    {
        var game = Start();
        // Places follow the order of this array, Migfer at 0 and Ayakkabi at 5, which the hovers
        // below on places 1 and 5 confirm.
        foreach (var (key, item) in new[] { ("Migfer", "Miğfer 5"), ("Zirh", "Zırh 0"), ("Pelerin", "Pelerin 3"),
            ("Eldiven", "Eldiven 5"), ("Pantolon", "Pantolon 4"), ("Ayakkabi", "Ayakkabı 1") })
            PlayerPrefs.SetString("Kullanilan " + key + ":", item);
        game.Do("Player cantaAc");
        // Each total adds two items' table values. For example, the defence total 12 + 80 includes
        // the 12 of Zırh 0 that the hover below shows.
        Assert.Equal((200 + 260, 12 + 80, 250 + 110),
            (PlayerPrefs.GetInt("ekipmanSaldiri"), PlayerPrefs.GetInt("ekipmanDefans"), PlayerPrefs.GetInt("ekipmanCan")));
        game.Do("cantaKisim kullanilanEsyaUzerineGelince 1");
        Assert.Equal("Zırh 0\n+12 defans", Text("esyaOzellik"));
        game.Do("cantaKisim kullanilanEsyaUzerineGelince 5");
        Assert.Equal("Ayakkabı 1\n+110 can", Text("esyaOzellik"));
    }

    [Fact]
    public void ADoubleClickEquipsAndTakesOff()
    {
        var game = OpenBag();
        // Two clicks with no wait between them make a double click on slot0. It equips Miğfer 2
        // and sends Miğfer 4 back to slot0.
        game.Do("cantaKisim ciftTiklamaEkipmanAtama 0");
        game.Do("cantaKisim ciftTiklamaEkipmanAtama 0");
        Assert.Equal(("Miğfer 2", "Miğfer 4"), (Sprite("miğfer"), Sprite("slot0")));
        // ekipmanSaldiri becomes 50, the value of Miğfer 2, in place of the 125 of Miğfer 4.
        Assert.Equal(("Miğfer 2", 50), (PlayerPrefs.GetString("Kullanilan Migfer:"), PlayerPrefs.GetInt("ekipmanSaldiri")));
        // The ozellikler stat text is expected to hold 60 between tags.
        Assert.Contains(">60<", Text("ozellikler"));
        // A double click on place 0 takes Miğfer 2 off; the place shows boş miğfer and the bag
        // lists Miğfer 2 before Miğfer 4.
        game.Do("cantaKisim ciftTiklamaEkipmanBirakma 0");
        game.Do("cantaKisim ciftTiklamaEkipmanBirakma 0");
        Assert.Equal(("boş miğfer", "Miğfer 2", "Miğfer 4"), (Sprite("miğfer"), Sprite("slot0"), Sprite("slot1")));
        Assert.Equal(0, PlayerPrefs.GetInt("ekipmanSaldiri"));
    }

    [Fact]
    public void ASlowSecondClickStartsANewPair()
    {
        var game = OpenBag();
        game.Do("cantaKisim ciftTiklamaEkipmanAtama 0");
        // Half a second between clicks is too long for a pair, so the next click only opens a new
        // pair, which the third click completes.
        game.Wait(0.5f);
        game.Do("cantaKisim ciftTiklamaEkipmanAtama 0");
        Assert.Equal("Miğfer 4", Sprite("miğfer"));
        game.Do("cantaKisim ciftTiklamaEkipmanAtama 0");
        Assert.Equal("Miğfer 2", Sprite("miğfer"));
    }

    [Fact]
    public void DraggingAnItemOntoItsSlotEquipsItAndElsewhereNothing()
    {
        var game = OpenBag();
        // Each pass drags Miğfer 2 from slot0 and drops it first on nothing, then on place 1, then
        // on place 0. Only the last drop equips it, which the assert at the top of the loop checks
        // after the first two passes.
        foreach (var target in new[] { null, "cantaKisim kullanilanEsyaUzerineGelince 1", "cantaKisim kullanilanEsyaUzerineGelince 0" })
        {
            Assert.Equal("Miğfer 4", Sprite("miğfer"));
            game.Do("cantaKisim slotUzerineGelince 0");
            // The item is picked while hovered, and the hover is left before the drop target is
            // entered.
            game.Do("cantaKisim esyaTiklandi");
            game.Do("cantaKisim slotUzerindenGidince");
            if (target != null) game.Do(target);
            game.Do("cantaKisim esyaBirakildi");
        }
        Assert.Equal(("Miğfer 2", "Miğfer 4"), (Sprite("miğfer"), Sprite("slot0")));
        Assert.Equal("Miğfer 2", PlayerPrefs.GetString("Kullanilan Migfer:"));
    }

    [Fact]
    public void DraggingTheEquippedItemOntoASlotSwapsOrTakesItOff()
    {
        var game = OpenBag();
        foreach (var slot in new[] { 0, 1 })
        {
            // Picks up the equipped Miğfer item by hovering place 0 and clicking it as an item and
            // as equipment, then leaves the place before a bag slot is hovered.
            game.Do("cantaKisim kullanilanEsyaUzerineGelince 0");
            game.Do("cantaKisim esyaTiklandi");
            game.Do("cantaKisim ekipmanTiklandi");
            game.Do("cantaKisim kullanilacakEkipmanUzerindenGitme");
            // On the first pass slot 0 holds Miğfer 2, so the two items swap; on the second pass
            // slot 1 is empty, so the equipped item is only taken off.
            game.Do("cantaKisim slotUzerineGelince " + slot);
            game.Do("cantaKisim esyaBirakildi");
            if (slot == 0) Assert.Equal(("Miğfer 2", "Miğfer 4"), (Sprite("miğfer"), Sprite("slot0")));
        }
        // Whichever slot received the item, the bag lists Miğfer 2 before Miğfer 4, and the stored
        // equipped value becomes boş miğfer.
        Assert.Equal(("boş miğfer", "Miğfer 2", "Miğfer 4"), (Sprite("miğfer"), Sprite("slot0"), Sprite("slot1")));
        Assert.Equal("boş miğfer", PlayerPrefs.GetString("Kullanilan Migfer:"));
    }
}
