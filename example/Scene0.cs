/*
 * Builds scene 0 by making GameObjects through the Obj, Add and Text helpers. It wires the game
 * scripts by setting their public fields, and private serialized fields through reflection. Build
 * makes the sound, HUD, hero, camera, bag, stat and skill panels and the dropdown sample. It then
 * hands the shared pieces to BuildBattle, which adds the battle panels, the battle hero, the enemy
 * prefabs and two enemy groups. Creation order matters: it is the order in which Host.Find
 * resolves duplicate names and Screen prints. The build runs while Engine.loading is set, so no
 * script method is called until it returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0, made in code as the engine would load it from the scene file: every object, component
/// and reference that the scripts read. Sprites are blank placeholders with names.
/// </summary>
public static class Scene0
{
    /// <summary>
    /// Each category gets six item sprites named by category and index, for example "Zırh 5" for
    /// the last armour.
    /// </summary>
    public static readonly string[] Categories = { "Miğfer", "Zırh", "Pelerin", "Eldiven", "Pantolon", "Ayakkabı" };

    public static void Build()
    {
        // sound: the six sources in the order that sesScript takes them
        var sound = Obj("sesler");
        var ses = sound.AddComponent<sesScript>();
        // Six sources are added, and the first four are set to loop.
        var sources = Enumerable.Range(0, 6).Select(i => sound.AddComponent<AudioSource>()).ToArray();
        for (int i = 0; i < 4; i++) sources[i].loop = true;
        // Source 0 is the only one playing when the scene starts. It loops, so it keeps playing
        // until something stops it.
        sources[0].Play();
        // The settings panel starts inactive, so its two sliders are hidden from Screen until it
        // is shown.
        var settings = Obj("ayarlarKisim", active: false);
        ses.oyunSesiSlider = Add<Slider>("oyunSesi", settings);
        ses.muzikSesiSlider = Add<Slider>("muzikSesi", settings);
        ses.ayarlarKisim = settings;

        // HUD and the world's menu part
        var hud = Obj("karakterOzellikler");
        // The same HUD object is shared by sesScript, hareket and, in BuildBattle, every enemy
        // group.
        ses.karakterOzellikKisim = hud;
        var normal = Obj("normalKisim");

        // hero
        var player = Obj("Player", tag: "Player");
        // model has no components of its own; the hero's animator line in Screen reports its
        // facing as a bare child.
        var model = Obj("model", player);
        // The hero's animator has no clips, so a trigger on it only records lastTrigger and
        // schedules no events.
        player.AddComponent<Animator>();
        var hero = player.AddComponent<hareket>();
        // This yetenekScript on the hero holds the five skill entries; each entry also carries its
        // own yetenekScript.
        var skillsCoordinator = player.AddComponent<yetenekScript>();
        hero.gecikmeHizi = 0.5f;
        hero.donmeHizi = 10;
        hero.model = model.transform;
        hero.sesScriptObjesi = ses;
        hero.ozelliktmp = Text("ozellikler", hud);
        hero.karakterSeviyetmp = Text("karakterSeviye", hud);
        hero.tecrubetmp = Text("tecrube", hud);
        hero.tecrubeImg = Add<Image>("tecrubeBar", hud);
        hero.karakterOzellikler = hud;

        var camera = Obj("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(0, 3, -6);
        // The camera sits at (0, 3, -6), pitched down 15 degrees, looking along +z toward the hero
        // at the origin.
        camera.transform.rotation = Quaternion.Euler(15, 0, 0);
        camera.AddComponent<Camera>().fieldOfView = 30;
        camera.AddComponent<kameraScript>();

        // bag
        var bag = Obj("cantaKisim", active: false);
        var canta = bag.AddComponent<cantaScript>();
        hero.cantaKisim = bag;
        // This gives a 6 by 6 jagged array: items[c][t] is the sprite for category c and index t.
        var items = Categories.Select(c => Enumerable.Range(0, 6).Select(t => new Sprite(c + " " + t)).ToArray()).ToArray();
        string[] kinds = { "kask", "zirh", "pelerin", "eldiven", "pantolon", "ayakkabi" };
        string[] equippedNames = { "miğfer", "zırh", "pelerin", "eldiven", "pantolon", "ayakkabı" };
        var tabs = kinds.Select(k => Add<Image>(k + "Sekme", bag).gameObject).ToArray();
        // A tab and a frame are made for each kind, in the same order as kinds, so index i means
        // the same kind in tabs, frames and equippedNames.
        var frames = kinds.Select(k => Add<Image>(k + "Cerceve", bag).gameObject).ToArray();
        (canta.kaskbtnParent, canta.zirhbtnParent, canta.pelerinbtnParent) = (tabs[0], tabs[1], tabs[2]);
        (canta.eldivenbtnParent, canta.pantolonbtnParent, canta.ayakkabibtnParent) = (tabs[3], tabs[4], tabs[5]);
        (canta.kaskSlotbtnParent, canta.zirhSlotbtnParent, canta.pelerinSlotbtnParent) = (frames[0], frames[1], frames[2]);
        (canta.eldivenSlotbtnParent, canta.pantolonSlotbtnParent, canta.ayakkabiSlotbtnParent) = (frames[3], frames[4], frames[5]);
        // Equipped image i is a child of frames[i] and is named from equippedNames, for example
        // "zırh" under "zirhCerceve".
        canta.kullanilanEsyalar = equippedNames.Select((n, i) => Add<Image>(n, frames[i])).ToArray();
        canta.slotlar = Enumerable.Range(0, 6).Select(i => Add<Image>("slot" + i, bag)).ToArray();
        canta.hareketEdecekImage = Add<Image>("surukle", bag);
        // The drag image starts disabled, so Screen omits it until a script enables it.
        canta.hareketEdecekImage.enabled = false;
        canta.ozellikArkaplan = Obj("ozellikArkaplan", bag, active: false);
        canta.ozelliktmp = Text("esyaOzellik", canta.ozellikArkaplan);
        canta.player = player;
        (canta.kaskResimler, canta.zirhResimler, canta.pelerinResimler) = (items[0], items[1], items[2]);
        (canta.eldivenResimler, canta.pantolonResimler, canta.ayakkabiResimler) = (items[3], items[4], items[5]);
        // The empty-slot sprites are named "boş " plus the equipped name, for example "boş
        // eldiven".
        canta.varsayilanEkipmanResimler = equippedNames.Select(n => new Sprite("boş " + n)).ToArray();
        // Slot i's info background goes at (80·i, -60, 0), so slot 3 gives (240, -60, 0).
        canta.slotOzellikArkaplanKonumlar = Enumerable.Range(0, 6).Select(i => new Vector3(80 * i, -60, 0)).ToArray();
        // Equipped item i's background goes at (-200, 80 - 40·i, 0), so item 5 gives (-200, -120,
        // 0).
        canta.kullanilanEkipmanArkaplanKonumlar = Enumerable.Range(0, 6).Select(i => new Vector3(-200, 80 - 40 * i, 0)).ToArray();
        canta.mevcutEsyalarResim = new List<Sprite>();
        canta.esyalarResim = new List<Sprite>();

        // stat panel
        var stats = Obj("karakterOzellikKisim", active: false);
        hero.karakterOzellikKisim = stats;
        var ozellik = stats.AddComponent<karakterOzellikScript>();
        ozellik.player = player;
        (ozellik.saldiritmp, ozellik.defanstmp, ozellik.cantmp) = (Text("saldiri", stats), Text("defans", stats), Text("can", stats));
        ozellik.ozellikGelistirmePuanitmp = Text("ozellikPuani", stats);
        ozellik.saldiriGerekliPuantmp = Text("saldiriBedel", stats);
        ozellik.defansGerekliPuantmp = Text("defansBedel", stats);
        ozellik.canGerekliPuantmp = Text("canBedel", stats);
        ozellik.saldiriGerekliPuanInput = Add<TMP_InputField>("saldiriMiktar", stats);
        ozellik.defansGerekliPuanInput = Add<TMP_InputField>("defansMiktar", stats);
        ozellik.canGerekliPuanInput = Add<TMP_InputField>("canMiktar", stats);

        // skill panel: five entries and the coordinator on the hero
        var skillPanel = Obj("yetenekKisim", active: false);
        hero.yetenekKisim = skillPanel;
        // A single skill-points text is shared by all five entries.
        var skillPoints = Text("yetenekPuani", skillPanel);
        skillsCoordinator.player = player;
        skillsCoordinator.yetenekler = Enumerable.Range(1, 5).Select(i =>
        {
            var entry = Obj("yetenek" + i, skillPanel);
            var skill = entry.AddComponent<yetenekScript>();
            (skill.yetenekIndex, skill.yetenekSeviye, skill.player, skill.yetenekPuanitmp) = (i, 1, player, skillPoints);
            skill.seviyetmp = Text("yetenek" + i + "Seviye", entry);
            skill.bilgitmp = Text("yetenek" + i + "Bilgi", entry);
            skill.ozelliktmp = Text("yetenek" + i + "Saldiri", entry);
            skill.btn = Add<Button>("yetenek" + i + "Yukselt", entry);
            return skill;
        }).ToArray();

        // Dropdown sample
        var sample = Obj("DropdownSample");
        var dropdownSample = sample.AddComponent<DropdownSample>();
        // The field names must match private instance fields of DropdownSample; otherwise GetField
        // returns null and SetValue throws.
        SetPrivate(dropdownSample, "text", Text("secilenDegerler", sample));
        SetPrivate(dropdownSample, "dropdownWithoutPlaceholder", Add<TMP_Dropdown>("dropdown", sample));
        var withPlaceholder = Add<TMP_Dropdown>("dropdownPlaceholder", sample);
        // This dropdown starts at -1, so Screen prints "dropdown -1" for it until a choice is
        // made.
        withPlaceholder.value = -1;
        SetPrivate(dropdownSample, "dropdownWithPlaceholder", withPlaceholder);

        // BuildBattle reads the bag's sprites through hero.cantaKisim, so that field must be set
        // first.
        BuildBattle(player, hero, hud, normal, camera);
    }

    // Enemy groups, the info panel, the battle panel and camera, the battle hero, the win and lose
    // panels and the enemy prefabs.
    private static void BuildBattle(GameObject player, hareket hero, GameObject hud, GameObject normal, GameObject camera)
    {
        // This camera is also tagged MainCamera but starts inactive, so Camera.main keeps
        // returning the main camera until this one is switched on.
        var battleCamera = Obj("savasKamera", active: false, tag: "MainCamera");
        battleCamera.transform.position = new Vector3(100, 5, 120);
        // Its yaw is 180, so from z 120 it looks back toward the battle spots at z 100 to 110.
        battleCamera.transform.rotation = Quaternion.Euler(15, 180, 0);
        battleCamera.AddComponent<Camera>().fieldOfView = 40;

        var battle = Obj("savasKisim", active: false);
        var skills = Obj("yetenekButonlari", battle);
        var skillButtons = Enumerable.Range(1, 5).Select(i =>
        {
            var button = Add<Button>("saldiri" + i + "Buton", skills).gameObject;
            // Each skill button carries an info text child, for example saldiri2Bilgi.
            Text("saldiri" + i + "Bilgi", button);
            return button;
        }).ToArray();
        // The five highlight markers start inactive.
        var highlights = Enumerable.Range(1, 5).Select(i => Obj("yetenek" + i + "Secili", skills, active: false)).ToArray();
        var pick = Obj("dusmanSecimKisim", battle);
        var pickButtons = Enumerable.Range(1, 3).Select(i => Add<Button>("dusmanSec" + i, pick).gameObject).ToArray();
        var indicators = Obj("dusmanGosterge", battle);
        var indicatorEntries = Enumerable.Range(1, 3).Select(i => Add<Image>("dusmanGosterge" + i, indicators).gameObject).ToArray();
        var enemyStats = Obj("dusmanOzellikKisim", battle, active: false);

        var win = Obj("kazanmaKisim", active: false);
        Text("kazanmaYazi", win, "Kazandın!");
        var loot = Obj("ganimetler", win);
        var lootImages = Enumerable.Range(1, 3).Select(i => Add<Image>("ganimet" + i, loot)).ToArray();
        // Each loot image gets a name text child, for example ganimet1Isim.
        var lootNames = lootImages.Select(image => Text(image.name + "Isim", image.gameObject)).ToArray();
        var experienceText = Text("kazanilanTecrube", win);
        var lose = Obj("kaybetmeKisim", active: false);
        Text("kaybetmeYazi", lose, "Kaybettin!");
        (hero.kazanmaKisim, hero.kaybetmeKisim) = (win, lose);

        // the battle hero, whose clips move the battle on through their events
        var fighter = Obj("playerSavasKisim", active: false, tag: "Player");
        hero.playerSavasKisim = fighter;
        var fighterClips = new Dictionary<string, AnimationEvent[]> { ["dead"] = DeadClip() };
        // All five skill clips hit with multiplier 1. A SetTrigger("skill3") on the fighter's
        // animator schedules these events for the scripts on the fighter.
        for (int i = 1; i <= 5; i++) fighterClips["skill" + i] = AttackClip(1);
        fighter.AddComponent<Animator>().clips = fighterClips;
        fighter.AddComponent<AudioSource>();
        // Neither battle sound loops, so each one stops after its length once played.
        fighter.AddComponent<AudioSource>();
        var savas = fighter.AddComponent<savasScript>();
        savas.hasartmp = DamageText(fighter);
        (savas.skillKisim, savas.kazanmaKisim, savas.kaybetmeKisim, savas.player) = (skills, win, lose, player);
        (savas.dusmanOzellikKisim, savas.dusmanOzellikGosterge, savas.saldiriGostergeKisim) = (enemyStats, indicators, pick);
        (savas.yetenek1SeciliImg, savas.yetenek2SeciliImg, savas.yetenek3SeciliImg) = (highlights[0], highlights[1], highlights[2]);
        (savas.yetenek4SeciliImg, savas.yetenek5SeciliImg) = (highlights[3], highlights[4]);
        (savas.manatmp, savas.cantmp) = (Text("savasMana", battle), Text("savasCan", battle));
        (savas.manabar, savas.canbar) = (Add<Image>("manaBar", battle), Add<Image>("canBar", battle));
        savas.dusmanOzelliktmp = Text("dusmanOzellik", enemyStats);
        savas.dusmanResim = Add<Image>("dusmanResim", enemyStats);
        (savas.yetenekler, savas.dusmanSecimButonlari, savas.dusmanOzellikGostericileri) = (skillButtons, pickButtons, indicatorEntries);

        // the shared info panel: child 0 the picture, children 1 to 3 holding attack, defence, health
        var info = Obj("bilgilendirmeKisim", active: false);
        var infoScript = info.AddComponent<dusmanScript>();
        infoScript.uretilenObjeler = new List<GameObject>();
        infoScript.dusmanOzellikleri = Enumerable.Range(1, 3).Select(i =>
        {
            var entry = Obj("dusmanBilgi" + i, info);
            Add<Image>(entry.name + "Resim", entry);
            // Each entry holds three boxes, each with a text inside, for example
            // dusmanBilgi1Saldiri inside dusmanBilgi1SaldiriKutu.
            foreach (var stat in new[] { "Saldiri", "Defans", "Can" }) Text(entry.name + stat, Obj(entry.name + stat + "Kutu", entry));
            return entry;
        }).ToArray();

        // enemy prefabs under an inactive holder
        var enemyClips = new Dictionary<string, AnimationEvent[]> { ["attack"] = AttackClip(1), ["attack2"] = AttackClip(2), ["dead"] = DeadClip() };
        // The holder is inactive, so the prefabs run nothing. The prefabs themselves stay active,
        // so a copy placed at the root is active.
        var holder = Obj("dusmanPrefablari", active: false);
        var prefabs = new[] { "iskelet", "goblin", "ork" }.Select(kind =>
        {
            var prefab = Obj(kind, holder);
            prefab.AddComponent<Animator>().clips = enemyClips;
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<AudioSource>();
            // Only the damage text is set on a prefab's savasScript; its other fields keep their
            // defaults.
            prefab.AddComponent<savasScript>().hasartmp = DamageText(prefab);
            return prefab;
        }).ToArray();
        var pictures = new[] { "iskelet", "goblin", "ork" }.Select(kind => new Sprite(kind + " resmi")).ToArray();
        var bag = hero.cantaKisim.GetComponent<cantaScript>();

        // Each group gets its own canvas 2 units above the group and its own info and battle
        // buttons.
        dusmanScript Group(string name, Vector3 at, int experience, Sprite[] lootItems, params List<int>[] enemies)
        {
            var group = Obj(name);
            group.transform.position = at;
            var d = group.AddComponent<dusmanScript>();
            d.canvas = Obj(name + "Kanvas", group);
            d.canvas.transform.localPosition = new Vector3(0, 2, 0);
            d.bilgilendirmebtnParent = Add<Button>(name + "Bilgi", d.canvas).gameObject;
            d.savasbtnParent = Add<Button>(name + "Savas", d.canvas).gameObject;
            (d.dusmanSayisi, d.tecrube, d.maxEkipmanSayisi) = (enemies.Length, experience, 3);
            (d.dusman1, d.dusman2, d.dusman3) = (enemies[0], enemies.ElementAtOrDefault(1) ?? new List<int>(), enemies.ElementAtOrDefault(2) ?? new List<int>());
            (d.ganimetler, d.skillKisim, d.bilgilendirmeKisim, d.karakterOzellikler) = (loot, skills, info, hud);
            (d.saldiriGostergeKisim, d.dusmanOzellikGostergeKisim, d.normalKisim, d.savasKisim) = (pick, indicators, normal, battle);
            (d.player, d.playerSavasKisim, d.anaKamera, d.ikinciKamera) = (player, fighter, camera, battleCamera);
            // Every group uses the info panel's own array, not a copy.
            d.dusmanOzellikleri = infoScript.dusmanOzellikleri;
            (d.resimler, d.esyalar, d.ekipmanIsimleri) = (pictures, lootItems, lootItems.Select(s => s.name).ToArray());
            (d.playerPos, d.playerRot, d.dusmanRot) = (new Vector3(100, 0, 110), new Vector3(0, 180, 0), Vector3.zero);
            // The battle layout puts the hero at (100, 0, 110) and up to three enemies at x 97,
            // 100 and 103 along z 100.
            d.dusmanlarPos = new[] { new Vector3(97, 0, 100), new Vector3(100, 0, 100), new Vector3(103, 0, 100) };
            d.dusmanlarPrefab = prefabs;
            d.uretilenObjeler = new List<GameObject>();
            (d.kazanilantecrubetmp, d.ekipmanIsimleritmp, d.ekipmanResimleri) = (experienceText, lootNames, lootImages);
            return d;
        }
        // near the hero and beaten by the starting hero; far away and too strong for it
        var near = Group("dusman1", new Vector3(0, 0, 5), 1200, new[] { bag.kaskResimler[2], bag.eldivenResimler[1] },
            new List<int> { 9, 3, 30 }, new List<int> { 11, 4, 25 });
        // The far group has three identical enemies of (40, 30, 400). It gives 3000 experience and
        // the loot "Zırh 5".
        var far = Group("dusman2", new Vector3(15, 0, 15), 3000, new[] { bag.zirhResimler[5] },
            new List<int> { 40, 30, 400 }, new List<int> { 40, 30, 400 }, new List<int> { 40, 30, 400 });
        hero.tumDusmanlar = new[] { near.gameObject, far.gameObject };
    }

    // Clip events: the attack sound, the hit with its multiplier, the end of the attack.
    private static AnimationEvent[] AttackClip(int multiplier) => new[]
    {
        new AnimationEvent { time = 0.2f, functionName = "saldirmaSes" },
        new AnimationEvent { time = 0.4f, functionName = "saldiriYap", intParameter = multiplier },
        new AnimationEvent { time = 0.8f, functionName = "saldiriBitir" },
    };

    /// <summary>
    /// olmeSes is called 0.1 s into the clip and karakterOldu at 0.5 s.
    /// </summary>
    private static AnimationEvent[] DeadClip() => new[]
    {
        new AnimationEvent { time = 0.1f, functionName = "olmeSes" },
        new AnimationEvent { time = 0.5f, functionName = "karakterOldu" },
    };

    /// <summary>
    /// The damage text is a child named after its owner plus "Hasar". Its animator has no clips, so
    /// triggers on it run nothing.
    /// </summary>
    private static TextMeshProUGUI DamageText(GameObject owner)
    {
        var text = Text(owner.name + "Hasar", owner);
        text.gameObject.AddComponent<Animator>();
        return text;
    }

    /// <summary>
    /// The object is parented before it is deactivated. A null parent makes it a root, and
    /// worldPositionStays false keeps its local zero pose.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent?.transform, false);
        o.SetActive(active);
        return o;
    }

    private static T Add<T>(string name, GameObject parent) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// The text defaults to empty.
    /// </summary>
    private static TextMeshProUGUI Text(string name, GameObject parent, string text = "")
    {
        var t = Add<TextMeshProUGUI>(name, parent);
        t.text = text;
        return t;
    }

    // A private [SerializeField] field, filled as the engine fills it from the scene.
    private static void SetPrivate(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
