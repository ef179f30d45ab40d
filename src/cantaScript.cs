/*
 * Drives an equipment bag screen with six gear categories, indexed 0 to 5 in the same order
 * everywhere: helmet, armor, cape, gloves, trousers, shoes. A category button stores the selected
 * sprite array and index, tints the buttons and refills the bag slots with owned items of that
 * category that are not worn, while worn items show in a separate row of images. Equipping and
 * unequipping happen by drag and drop, where hover and press callbacks set flags that Update acts
 * on after release, or by a double click. Every change saves the worn sprite name to PlayerPrefs,
 * rebuilds both rows, and recomputes and saves the attack, defence and health totals.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
public class cantaScript : MonoBehaviour 
{
    #region Degiskenler
    #region Referanslar
    #region Parent
    /// <summary>
    /// Each category has a tab button parent and a worn-slot parent whose Image kontrol tints
    /// yellow when that category is selected and white otherwise.
    /// </summary>
    public GameObject kaskbtnParent;
    public GameObject kaskSlotbtnParent;

    public GameObject zirhbtnParent;
    public GameObject zirhSlotbtnParent;

    public GameObject pelerinbtnParent;
    public GameObject pelerinSlotbtnParent;

    public GameObject eldivenbtnParent;
    public GameObject eldivenSlotbtnParent;

    public GameObject pantolonbtnParent;
    public GameObject pantolonSlotbtnParent;

    public GameObject ayakkabibtnParent;
    public GameObject ayakkabiSlotbtnParent;

    /// <summary>
    /// Tooltip panel; its active state also tells esyaTiklandi that the pointer rests on a filled
    /// slot, which decides whether a drag starts.
    /// </summary>
    public GameObject ozellikArkaplan;
    public GameObject player;
    #endregion
    #region Gorsel
    #region Dizi
    /// <summary>
    /// Tints used by kontrol and slotlaraResimAta; beyaz is also the full-opacity white that the
    /// worn-slot checks compare against.
    /// </summary>
    private Color beyaz = Color.white, sari = Color.yellow;
    /// <summary>
    /// Bag slot images; a null sprite marks an empty slot, set by sifirla and kept for slots beyond
    /// the owned count.
    /// </summary>
    public Image[] slotlar;
    /// <summary>
    /// Worn item images, indexed by category 0 to 5; ozellikAta reads indices 0 to 5 directly, so
    /// at least six are needed, and a slot is white when something is worn and faded when it shows
    /// the placeholder.
    /// </summary>
    public Image[] kullanilanEsyalar;
    /// <summary>
    /// Image that follows the mouse; its sprite is set on hover, and while it is enabled a drag is
    /// in progress.
    /// </summary>
    public Image hareketEdecekImage;
    #endregion
    /// <summary>
    /// Set by the category buttons and compared with the worn image's object name in
    /// kullanilanEsyaUzerineGelince, so those objects must carry the same strings as names.
    /// </summary>
    public string seciliEsya;
    #endregion
    #region Logic
    #region Double Click
    /// <summary>
    /// Double click state shared by both double click handlers: time of the last click, the allowed
    /// gap, and a count that equips or unequips when it reaches 2.
    /// </summary>
    public float sonTiklamaZamani;
    public float ciftTiklamaZamanAraligi;
    public int ekipmanTiklamaSayisi;
    /// <summary>
    /// Selected category index; it picks the worn slot that Update and the double click handlers
    /// write, and the worn item that mevcutEsyaKontrol hides from the bag.
    /// </summary>
    public int seciliEkipmanIndex;
    #endregion
    #region Parantez Atama
    #region Statlar
    /// <summary>
    /// Totals recomputed by ozellikAta: attack from helmet plus gloves, defence from armor plus
    /// cape, health from trousers plus shoes.
    /// </summary>
    public int toplamSaldiri;
    public int toplamDefans;
    public int toplamCan;
    #endregion
    #endregion
    #endregion
    #region Bool
    #region Control
    /// <summary>
    /// Bag slot index that a dragged worn item will swap into.
    /// </summary>
    public int degistirilecekSlot;
    /// <summary>
    /// Last worn slot shown in the tooltip; a drag can arm a swap over a bag slot only when this
    /// equals the selected category.
    /// </summary>
    public int uzerineGelinenEsya;
    public bool tiklaniyor;
    /// <summary>
    /// Armed while a press is held over the worn slot of the selected category; together with
    /// birakildi it makes Update equip the dragged bag item.
    /// </summary>
    public bool ekipmanYerlestirmeKontrol;
    /// <summary>
    /// False between a press and a valid release; both branches of Update wait for it to be true.
    /// </summary>
    public bool birakildi;
    /// <summary>
    /// Armed while a drag that started from the selected category's worn slot hovers a bag slot; it
    /// triggers the swap branch of Update.
    /// </summary>
    public bool ekipmanlarDegistiriliyor;

    #endregion
    /// <summary>
    /// Set by ekipmanTiklandi and cleared by esyaTiklandi, so the swap branch in Update needs
    /// ekipmanTiklandi to run after the latest esyaTiklandi.
    /// </summary>
    public bool ekipmanTiklaniyor;
    #endregion
    #endregion
    #region Yazı
    public TextMeshProUGUI ozelliktmp;
    #endregion
    #region Listeler
    #region Itemler
    /// <summary>
    /// Bag contents for the selected category after filtering by ownership and the worn item; its
    /// order decides which slot shows which item.
    /// </summary>
    public List<Sprite> mevcutEsyalarResim;
    /// <summary>
    /// Unfiltered copy of the selected category's sprites, rebuilt on every refresh.
    /// </summary>
    public List<Sprite> esyalarResim; //Varlık 
    #endregion

    #endregion
    #region Dizeler
    #region Ekipmanlar
    /// <summary>
    /// One sprite array per category; a sprite's position in its array (0 to 5) selects its stat
    /// from the tables, and any further entries give 0.
    /// </summary>
    public Sprite[] kaskResimler, zirhResimler, pelerinResimler, eldivenResimler, pantolonResimler, ayakkabiResimler;
    /// <summary>
    /// Holds the same array reference as one of the category arrays, which
    /// ekipmanTurDondurDizeyeGore needs because it compares arrays by reference.
    /// </summary>
    public Sprite[] seciliResimler;
    /// <summary>
    /// Placeholder sprite per worn slot, saved by name when unequipping; when that name is not
    /// found in the category array on reload, the slot shows the placeholder faded again.
    /// </summary>
    public Sprite[] varsayilanEkipmanResimler;
    #endregion
    #region Vektörler
    /// <summary>
    /// Tooltip positions, one per bag slot and one per worn slot, indexed like slotlar and
    /// kullanilanEsyalar.
    /// </summary>
    public Vector3[] slotOzellikArkaplanKonumlar;
    public Vector3[] kullanilanEkipmanArkaplanKonumlar;
    #endregion
    #endregion

    #endregion
    #region Fonksiyonlar
    private void OnEnable()
    {
        // Setup runs only on the object named "cantaKisim"; any other object carrying this script
        // skips it.
        if (gameObject.name == "cantaKisim")
        {
            // Worn images must load first, because kasklariGoster filters the bag by the worn
            // sprite names and ozellikAta reads them.
            kullanilanEkipmanlariAta();
            kasklariGoster();
            ozellikAta(); //Toplu stat atama
            birakildi = true; //Varsayilan olarak mouse boş oldugundan bu bölüm true olmalı.
            // Overrides any inspector value for the double click gap.
            ciftTiklamaZamanAraligi = 0.35f;
        }

    }
    private void Update()
    {
        hareketEdecekImage.transform.position = Input.mousePosition; //Hareket eden imageı mouse'a göre konumlandırıyor.
        if(ekipmanYerlestirmeKontrol && birakildi) //Varsayılan slottaki esyayi kullandıgımız ekipman degistiriliyor 
        {
            // The dragged sprite was set when its bag slot was hovered, so it is the item being
            // placed; the flags are cleared first so this branch runs once per release.
            hareketEdecekImage.enabled = false;
            ekipmanYerlestirmeKontrol = false;
            kullanilanEsyalar[seciliEkipmanIndex].sprite = hareketEdecekImage.sprite;
            // Saving and then reloading from PlayerPrefs resets the worn image's color; refilling
            // the bag removes the newly worn item and brings back the previous one if it is owned.
            kullanilanEkipmaniKaydet(seciliEkipmanIndex);
            kullanilanEkipmanlariAta(); //Kullanilan ekipmanlari atama
            esyalariGetir(seciliResimler); //Ekipmanları resimlere getiriyor.
            ozellikAta(); //Toplu stat atama
            player.GetComponent<hareket>().sesScriptObjesi.slotSes.Play(); //Slot bırakma sesi oynatıılyor
        }
        else if(ekipmanlarDegistiriliyor && birakildi && ekipmanTiklaniyor) //Kullanılan ekipmanlarda değişim varsa ekipman değiştiriliyor.
        {
            ekipmanlarDegistiriliyor = false;
            hareketEdecekImage.enabled = false;
            // An empty bag slot has a null sprite, so dropping on it unequips and shows the
            // placeholder.
            if (slotlar[degistirilecekSlot].sprite != null)
            {
                kullanilanEsyalar[seciliEkipmanIndex].sprite = slotlar[degistirilecekSlot].sprite;
            }
            else
            {
                kullanilanEsyalar[seciliEkipmanIndex].sprite = varsayilanEkipmanResimler[seciliEkipmanIndex];
            }
            kullanilanEkipmaniKaydet(seciliEkipmanIndex);
            kullanilanEkipmanlariAta(); //Kullanilan ekipmanlari atama
            esyalariGetir(seciliResimler); //Ekipmanları resimlere getiriyor.
            ozellikAta(); //Toplu stat atama
            player.GetComponent<hareket>().sesScriptObjesi.slotSes.Play(); //Slot bırakma sesi oynatıılyor
        }
    }
    public void ekipmanTiklandi()
    {
        ekipmanTiklaniyor = true;
    }
    /// <summary>
    /// The key per index must match the key built in kullanilanEkipmanlariAtaKodKisaltma; index 0
    /// writes "Kullanilan Migfer:", which is read back with ekipmanTur "Migfer". Indices outside 0
    /// to 5 save nothing.
    /// </summary>
    void kullanilanEkipmaniKaydet(int index) //Kullandigimiz ekipmanları kaydetme fonksiyonu
    {
        switch (index)
        {
            case 0:
                PlayerPrefs.SetString("Kullanilan Migfer:",kullanilanEsyalar[index].sprite.name);
                break;
            case 1:
                PlayerPrefs.SetString("Kullanilan Zirh:", kullanilanEsyalar[index].sprite.name);
                break;
            case 2:
                PlayerPrefs.SetString("Kullanilan Pelerin:", kullanilanEsyalar[index].sprite.name);
                break;
            case 3:
                PlayerPrefs.SetString("Kullanilan Eldiven:", kullanilanEsyalar[index].sprite.name);
                break;
            case 4:
                PlayerPrefs.SetString("Kullanilan Pantolon:", kullanilanEsyalar[index].sprite.name);
                break;
            case 5:
                PlayerPrefs.SetString("Kullanilan Ayakkabi:", kullanilanEsyalar[index].sprite.name);
                break;
        }

    }
    void kullanilanEkipmanlariAtaKodKisaltma(string ekipmanTur, int kullanilanEsyaSlotIndex, Sprite[] dize) //Kod gereksiz yer kaplamasın diye
    {
        string kullanilanEkipman = PlayerPrefs.GetString("Kullanilan " + ekipmanTur + ":");
        // Gives -1 when the stored name is not in the category array, which selects the
        // placeholder branch.
        int index = ekipmanIndexDondurIsmeGore(dize, kullanilanEkipman);
        if(index >= 0)
        {
            kullanilanEsyalar[kullanilanEsyaSlotIndex].sprite = dize[index];
            // Full white marks a worn item; the Color.white checks in the hover and double click
            // handlers depend on it.
            kullanilanEsyalar[kullanilanEsyaSlotIndex].color = Color.white;
        }
        else
        {
            kullanilanEsyalar[kullanilanEsyaSlotIndex].sprite = varsayilanEkipmanResimler[kullanilanEsyaSlotIndex];
            // Alpha 32 of 255 fades the placeholder, and because this color is not Color.white,
            // the tooltip and unequip handlers ignore the slot.
            kullanilanEsyalar[kullanilanEsyaSlotIndex].color = new Color32(255,255,255,32);
        }
    }
    void kullanilanEkipmanlariAta() //Kullanilan ekipmanları imagelere atama
    {
        // Bounded by the array length; entries past index 5 fall through the switch untouched.
        for(int i = 0; i < kullanilanEsyalar.Length; i++)
        {
            switch (i) 
            {
                case (0): //Migfer
                    kullanilanEkipmanlariAtaKodKisaltma("Migfer",i,kaskResimler);
                    break;
                case (1): //Zırh
                    kullanilanEkipmanlariAtaKodKisaltma("Zirh",i,zirhResimler);
                    break;
                case (2): //Pelerin
                    kullanilanEkipmanlariAtaKodKisaltma("Pelerin", i, pelerinResimler);
                    break;
                case (3): //Eldiven 
                    kullanilanEkipmanlariAtaKodKisaltma("Eldiven", i, eldivenResimler);
                    break;
                case (4): //Pantolon
                    kullanilanEkipmanlariAtaKodKisaltma("Pantolon", i, pantolonResimler);
                    break;
                case (5): //Ayakkabi
                    kullanilanEkipmanlariAtaKodKisaltma("Ayakkabi", i, ayakkabiResimler);
                    break;
            }
        }
    }

    /// <summary>
    /// Each category button sets label, array and index together; the position of the yellow
    /// argument picks the highlighted tab.
    /// </summary>
    public void kasklariGoster() //Kask
    {
        seciliEsya = "miğfer";
        seciliResimler = kaskResimler;
        seciliEkipmanIndex = 0;
        kontrol(seciliResimler, sari, beyaz, beyaz, beyaz, beyaz, beyaz);
    }

    public void zirhlariGoster() //Zirh
    {
        seciliEsya = "zırh";
        seciliResimler = zirhResimler;
        seciliEkipmanIndex = 1;
        kontrol(seciliResimler, beyaz, sari, beyaz, beyaz, beyaz, beyaz);
    }

    public void pelerinGoster() //Pelerin
    {
        seciliEsya = "pelerin";
        seciliResimler = pelerinResimler;
        seciliEkipmanIndex = 2;
        kontrol(seciliResimler, beyaz, beyaz, sari, beyaz, beyaz, beyaz);
    }

    public void eldivenGoster() //Eldiven
    {
        seciliEsya = "eldiven";
        seciliResimler = eldivenResimler;
        seciliEkipmanIndex = 3;
        kontrol(seciliResimler, beyaz, beyaz, beyaz, sari, beyaz, beyaz);
    }

    public void pantolonGoster() //Pantolon
    {
        seciliEsya = "pantolon";
        seciliResimler = pantolonResimler;
        seciliEkipmanIndex = 4;
        kontrol(seciliResimler, beyaz, beyaz, beyaz, beyaz, sari, beyaz);
    }

    public void ayakkabiGoster() //Ayakkabi
    {
        seciliEsya = "ayakkabı";
        seciliResimler = ayakkabiResimler;
        seciliEkipmanIndex = 5;
        kontrol(seciliResimler, beyaz, beyaz, beyaz, beyaz, beyaz, sari);
    }

    /// <summary>
    /// Plays the click sound, tints each category's pair of parents with its given color, then
    /// refills the bag from dize.
    /// </summary>
    void kontrol(Sprite[] dize, Color kaskRenk, Color zirhRenk, Color pelerinRenk, Color eldivenRenk, Color pantolonRenk, Color ayakkabiRenk) //Renkleri ayarlayıp esyaları getirme
    {
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play(); //Tiklama sesi oynatılıyor
        kaskbtnParent.GetComponent<Image>().color = kaskRenk;
        kaskSlotbtnParent.GetComponent<Image>().color = kaskRenk;

        zirhbtnParent.GetComponent<Image>().color = zirhRenk;
        zirhSlotbtnParent.GetComponent<Image>().color = zirhRenk;

        pelerinbtnParent.GetComponent<Image>().color = pelerinRenk;
        pelerinSlotbtnParent.GetComponent<Image>().color = pelerinRenk;

        eldivenbtnParent.GetComponent<Image>().color = eldivenRenk;
        eldivenSlotbtnParent.GetComponent <Image>().color = eldivenRenk;

        pantolonbtnParent.GetComponent<Image>().color = pantolonRenk;
        pantolonSlotbtnParent.GetComponent<Image>().color = pantolonRenk;

        ayakkabibtnParent.GetComponent<Image>().color = ayakkabiRenk;
        ayakkabiSlotbtnParent.GetComponent<Image>().color = ayakkabiRenk;
        esyalariGetir(dize);
    }

    void esyalariGetir(Sprite[] dize) //Resim eşitleme fonksiyonu
    {
        // Clearing comes first because degerAta appends with AddRange; without it the lists would
        // keep the previous category's items.
        sifirla();
        degerAta(dize);
    }
    void sifirla() //Önceki icerikleri sıfırlama fonksiyonu
    {
        mevcutEsyalarResim.Clear();
        esyalarResim.Clear();
        foreach (Image slot in slotlar)
        {
            
            // Null marks empty slots for the sprite checks in slotUzerineGelince and
            // ciftTiklamaEkipmanAtama.
            slot.sprite = null;
        }
    }
    void degerAta(Sprite[] dize) //Dizini teslim alma ve mevcutesayaresim listesine teslim etme fonksiyonu
    {
        esyalarResim.AddRange(dize);
        mevcutEsyaKontrol();
    }
    void mevcutEsyaKontrol() //Sahip olunan ve kuşanılmamış eşyaları listeye ekliyor
    {
        for (int i = 0; i < esyalarResim.Count; i++)
        {
            string isim = esyalarResim[i].name;
            // Ownership is a PlayerPrefs string whose key and value are both the sprite name; an
            // owned item that is worn in the selected slot is skipped, so it appears only in the
            // worn row.
            if (isim == PlayerPrefs.GetString(isim) && isim != kullanilanEsyalar[seciliEkipmanIndex].sprite.name)
            {
                mevcutEsyalarResim.Add(esyalarResim[i]);
            }
        }
        slotlaraResimAta();
    }
    void slotlaraResimAta() //Mevcut esyalar resimini olanlara resim atıyor
    {
        // Example: with 3 owned items and 8 slots, slots 0 to 2 get sprites and white, while slots
        // 3 to 7 keep null sprites and become fully transparent.
        for (int i = 0; i < slotlar.Length; i++)
        {
            if (i < mevcutEsyalarResim.Count)
            {
                slotlar[i].sprite = mevcutEsyalarResim[i];
                slotlar[i].color = beyaz;
            }
            else
            {
                
                slotlar[i].color = new Color32(255,255,255,0);
            }

        }
    }
    //CANTA SCRIPT
    public void slotUzerineGelince(int index)
    {
        if (!hareketEdecekImage.enabled) //Eğer herhangi bir ekipman surukleme yoksa 
        {
            // Clears a swap flag left from an earlier hover, so only a drag can arm it.
            ekipmanlarDegistiriliyor = false;
            if (slotlar[index].sprite != null)
            {
                ozellikArkaplan.transform.localPosition = slotOzellikArkaplanKonumlar[index];
                ozellikArkaplan.SetActive(true); //Slot üzerine gelindiginde kabartma parenti  acılıyor
                string ekipman = ekipmanIsimDondurIndexeGore(seciliResimler, ekipmanIndexDondurIsmeGore(seciliResimler, slotlar[index].sprite.name)); // Slot uzerine gelindiginde parent üzerinde acılan ekipmanın ismini donduruyor
                string ekipmanTur = ekipmanTurDondurDizeyeGore(seciliResimler); //Dizeytu istiyor dizeye göre hangi statı etkilecegini belirliyor
                int ekipmanTurIndex = ekipmanIndexDondurDizeyeGore(seciliResimler); // Dizeyi istiyor dizeleri burada kntrol ediyor 0 veya 1 dondurur.
                int ekipmanIndex = ekipmanIndexDondurIsmeGore(seciliResimler, ekipman); // Istedigi bilgiler kosullar ve fonksiyonlar aracılıgı ile donduruluyor fonksiyonlar 0 ile 5 arasında değer dondurur.
                // Example: the helmet at position 2 gives type "saldırı" and table 0, so stat is
                // 50 and the text reads the name, a newline and "+50 saldırı".
                int stat = ekipmanOzellikDondur(ekipmanTur, ekipmanTurIndex, ekipmanIndex);
                ozelliktmp.text = ekipman + "\n+" + stat + " " + ekipmanTur;
                // Preloads the drag image, so a press on this slot drags this item.
                hareketEdecekImage.sprite = seciliResimler[ekipmanIndex];
            }
        }
        else //Eğer ekipman surukleme varsa
        {
            // Only a drag that came from the selected category's worn slot may swap into the bag,
            // because uzerineGelinenEsya is the last worn slot hovered before the press.
            if (uzerineGelinenEsya == seciliEkipmanIndex)
            {
                ekipmanlarDegistiriliyor = true;
                degistirilecekSlot = index;
            }
        }
    }
    public void kullanilanEsyaUzerineGelince(int index)
    {
        // birakildi is false only between a press and its release, so placement is armed only
        // while a drag is held over a worn slot whose object name matches the selected category.
        if (!birakildi) //Eğer mouse üzerinden herhangibir slot surukleme yoksa
        {
            if (kullanilanEsyalar[index].name == seciliEsya)
            {
                ekipmanYerlestirmeKontrol = true;
            }
            else
            {
                ekipmanYerlestirmeKontrol = false;
            }
        }

        if (!hareketEdecekImage.enabled && kullanilanEsyalar[index].color == Color.white) //Eğer sürükleme yoksa ve kullanılan esyası beyaz ise aşağıdaki işlemler gerceklesiyor
        {
            ozellikArkaplan.transform.localPosition = kullanilanEkipmanArkaplanKonumlar[index];
            ozellikArkaplan.SetActive(true);
            Sprite[] ekipmanTurDize = ekipmanDizeDondurIndexeGore(index); // Indexe göre istediğim ekipman dizesini gonderiyor
            string ekipman = ekipmanIsimDondurIndexeGore(ekipmanTurDize, ekipmanIndexDondurIsmeGore(ekipmanTurDize, kullanilanEsyalar[index].sprite.name)); // Slot uzerine gelindiginde parent üzerinde acılan ekipmanın ismini donduruyor
            string ekipmanTur = ekipmanTurDondurDizeyeGore(ekipmanTurDize); //Dizeyi istiyor dizeye göre hangi statı etkilecegini belirliyor
            int ekipmanTurIndex = ekipmanIndexDondurDizeyeGore(ekipmanTurDize); // Dizeyi istiyor dizeleri burada kntrol ediyor 0 veya 1 dondurur.
            int ekipmanIndex = ekipmanIndexDondurIsmeGore(ekipmanTurDize, ekipman); // Istedigi bilgiler kosullar ve fonksiyonlar aracılıgı ile donduruluyor fonksiyonlar 0 ile 5 arasında değer dondurur.
            int stat = ekipmanOzellikDondur(ekipmanTur, ekipmanTurIndex, ekipmanIndex);
            ozelliktmp.text = ekipman + "\n+" + stat + " " + ekipmanTur;
            hareketEdecekImage.sprite = ekipmanTurDize[ekipmanIndex];
            // Remembered so slotUzerineGelince can tell which worn slot a drag started from.
            uzerineGelinenEsya = index;
        }
    }
    public void slotUzerindenGidince()
    {
        ozellikArkaplan.SetActive(false); 
        // Disarms the swap, so releasing elsewhere changes no equipment.
        ekipmanlarDegistiriliyor = false;
    }
    public void esyaTiklandi()
    {
        tiklaniyor = true;
        ekipmanTiklaniyor = false;
        // Clearing birakildi lets kullanilanEsyaUzerineGelince arm placement while the press is
        // held, and keeps Update idle until a valid release.
        birakildi = false;
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play(); // Eşya tıklandığında tıklama sesi oynatılıyor.
        ekipmanYerlestirmeKontrol = false; //Tıklandı eşyayı yerleştirmek için true
        // The tooltip is active only over a filled bag slot or a white worn slot, so pressing an
        // empty spot starts no drag.
        if (ozellikArkaplan.activeSelf)
        {
            hareketEdecekImage.enabled = true; //Imagei etkinleştiriliyor
        }
    }
    public void ciftTiklamaEkipmanAtama(int index)
    {
        if (slotlar[index].sprite != null)
        {
            hareketEdecekImage.sprite = slotlar[index].sprite;
            // Example: clicks at 10.0 and 10.2 seconds; the first sets the count to 1, the second
            // has a gap of 0.2, which is within 0.35, so it raises the count to 2, equips and
            // resets the count to 0. A third quick click then raises it only to 1.
            if (Time.time - sonTiklamaZamani <= ciftTiklamaZamanAraligi)
            {
                ekipmanTiklamaSayisi++;
                if (ekipmanTiklamaSayisi == 2)
                {
                    ekipmanTiklamaSayisi = 0;
                    // Same save, reload, refill and stat steps as the place branch in Update.
                    kullanilanEsyalar[seciliEkipmanIndex].sprite = slotlar[index].sprite; //Ekipmani kuşanıyor
                    kullanilanEkipmaniKaydet(seciliEkipmanIndex);
                    kullanilanEkipmanlariAta(); //Kullanilan ekipmanlari atama
                    esyalariGetir(seciliResimler); //Geri kalan ekipmanları yerlerine getiriyor
                    ozellikAta(); //Toplu stat atama
                    player.GetComponent<hareket>().sesScriptObjesi.slotSes.Play(); //Slot bırakma sesi oynatılıyor
                    hareketEdecekImage.enabled = false;
                    ozellikArkaplan.SetActive(false);
                }

            }
            else
            {
                ekipmanTiklamaSayisi = 1;
            }
            // Updated on every click of a filled slot, whether or not that click counted.
            sonTiklamaZamani = Time.time;
        }
        else
        {
            // Clicking an empty slot cancels any drag image and tooltip.
            hareketEdecekImage.enabled = false;
            ozellikArkaplan.SetActive(false);
        }
    }
    public void ciftTiklamaEkipmanBirakma(int index)
    {
        if(kullanilanEsyalar[index].color == Color.white) //Eşya gorunur olmalı
        {
            hareketEdecekImage.sprite = kullanilanEsyalar[index].sprite;
            if(index == seciliEkipmanIndex) //Ekipman dogru slottan basılmalı
            {
                if (Time.time - sonTiklamaZamani <= ciftTiklamaZamanAraligi)
                {
                    ekipmanTiklamaSayisi++;
                    if (ekipmanTiklamaSayisi == 2)
                    {
                        ekipmanTiklamaSayisi = 0;
                        // Saves the placeholder name, which the reload shows faded; the removed
                        // item then returns to the bag if it is owned.
                        kullanilanEsyalar[seciliEkipmanIndex].sprite = varsayilanEkipmanResimler[seciliEkipmanIndex]; //Ekipmani çıkarıyor
                        kullanilanEkipmaniKaydet(seciliEkipmanIndex);
                        kullanilanEkipmanlariAta(); //Kullanilan ekipmanlari atama
                        esyalariGetir(seciliResimler); //Geri kalan ekipmanları yerlerine getiriyor
                        ozellikAta(); //Toplu stat atama
                        player.GetComponent<hareket>().sesScriptObjesi.slotSes.Play(); //Slot bırakma sesi oynatılıyor
                        hareketEdecekImage.enabled = false;
                        ozellikArkaplan.SetActive(false);
                    }

                }
                else
                {
                    ekipmanTiklamaSayisi = 1;
                }
                sonTiklamaZamani = Time.time;
            }
        }
        else
        {
            // Clicking a faded placeholder hides the drag image and tooltip.
            hareketEdecekImage.enabled = false;
            ozellikArkaplan.SetActive(false);
        }
    }
    public void esyaBirakildi()
    {
        // birakildi becomes true only when an item is dragged and released over a valid drop
        // target. Update acts only when it is true, so any other release leaves the equipment
        // unchanged.
        if ((ekipmanYerlestirmeKontrol || ekipmanlarDegistiriliyor) && hareketEdecekImage.enabled) //Eğer tıklandıysa ve ekipman degistirme/kuşatma kapasitesi mevcutsa true
        {
            birakildi = true;
        }
        tiklaniyor = false; // Eşya bırakıldı
        hareketEdecekImage.enabled = false; //Sürükleme imageı kapatılıyor.
    }
    public void kullanilacakEkipmanUzerindenGitme()
    {
        // Leaving a worn slot disarms placement and hides the tooltip.
        ekipmanYerlestirmeKontrol = false;
        ozellikArkaplan.SetActive(false);
    }
    //Gereksiz satır azaltma toplama amaclı buraya 
    #region Yardimci Fonksiyonlar
    #region Dizeyi Indexe Göre Dondurme
    Sprite[] ekipmanDizeDondurIndexeGore(int index)
    {
        // Same index order as kullanilanEsyalar; any other index returns null.
        switch (index)
        {
            case 0:
                return kaskResimler;
            case 1:
                return zirhResimler;
            case 2:
                return pelerinResimler;
            case 3:
                return eldivenResimler;
            case 4:
                return pantolonResimler;
            case 5:
                return ayakkabiResimler;
            default:
                return null;
        }
    }
    #endregion
    #region Dizeyi Dizeye Göre Dondurme
    string ekipmanTurDondurDizeyeGore(Sprite[] ekipmanTurDize)
    {
        // Compares array references, not contents; the returned strings must match the ones tested
        // in ekipmanOzellikDondur exactly, including the dotless ı. An unknown array gives null.
        if (ekipmanTurDize == kaskResimler || ekipmanTurDize == eldivenResimler)
        {
            return "saldırı";
        }
        else if (ekipmanTurDize == zirhResimler || ekipmanTurDize == pelerinResimler)
        {
            return "defans";
        }
        else if (ekipmanTurDize == pantolonResimler || ekipmanTurDize == ayakkabiResimler)
        {
            return "can";
        }
        else
        {
            return null;
        }
    }
    #endregion
    #region Indexi Dizeye Göre Dondurme
    int ekipmanIndexDondurDizeyeGore(Sprite[] ekipmanTurDize)
    {
        // Picks one of two stat tables: 0 for helmet, armor and trousers, 1 for cape, gloves and
        // shoes, so each stat type has one table for each of its two categories. Unknown arrays
        // give -1.
        if (ekipmanTurDize == kaskResimler || ekipmanTurDize == zirhResimler || ekipmanTurDize == pantolonResimler)
        {
            return 0;
        }
        else if (ekipmanTurDize == pelerinResimler || ekipmanTurDize == eldivenResimler || ekipmanTurDize == ayakkabiResimler)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
    #endregion
    #region Ismi Indexe Göre Dondurme
    string ekipmanIsimDondurIndexeGore(Sprite[] ekipman, int ekipmanIndex)
    {
        // Returns the name at ekipmanIndex, or null when the index is outside the array, including
        // -1.
        for (int i = 0; i < ekipman.Length; i++)
        {
            if (i == ekipmanIndex)
            {
                return ekipman[i].name;
            }
        }
        return null;
    }
    #endregion
    #region Indexi Isme Göre Dondurme
    int ekipmanIndexDondurIsmeGore(Sprite[] ekipman, string ekipmanIsim)
    {
        // The first match wins, so a duplicate name resolves to the lower index; -1 when the name
        // is absent.
        for(int i = 0; i < ekipman.Length; i++)
        {
            if (ekipman[i].name == ekipmanIsim)
            {
                return i;
            }
        }
        return -1;
    }
    #endregion
    #region Ozelligi Dondurme
    int ekipmanOzellikDondur(string ekipmanTur, int ekipmanTurIndex, int ekipmanIndex)
    {
        // An unknown stat type returns -1, which the tooltip would print as "+-1".
        if (ekipmanTur == "saldırı")
        {
            return ekipmanSaldiriDondur(ekipmanTurIndex, ekipmanIndex);
        }
        else if (ekipmanTur == "defans")
        {
            return ekipmanDefansDondur(ekipmanTurIndex, ekipmanIndex);
        }
        else if (ekipmanTur == "can")
        {
            return ekipmanCanDondur(ekipmanTurIndex, ekipmanIndex);
        }
        else
        {
            return -1;
        }
    }
    #endregion
    #region Ekipman Statları
    int ekipmanSaldiriDondur(int ekipmanTurIndex, int ekipmanIndex)
    {
        // Tables are indexed by position in the category array; any other index, including -1 for
        // a placeholder, adds 0.
        if (ekipmanTurIndex == 0)
        {
            switch (ekipmanIndex)
            {
                case 0:
                    return 15;
                case 1:
                    return 30;
                case 2:
                    return 50;
                case 3:
                    return 80;
                case 4:
                    return 125;
                case 5:
                    return 200;
                default:
                    return 0;
            }
        }
        else
        {
            switch (ekipmanIndex)
            {
                case 0:
                    return 20;
                case 1:
                    return 40;
                case 2:
                    return 75;
                case 3:
                    return 125;
                case 4:
                    return 190;
                case 5:
                    return 260;
                default:
                    return 0;
            }
        }
        
    }
    int ekipmanDefansDondur(int ekipmanTurIndex, int ekipmanIndex)
    {
        // Table 0 serves armor and table 1 serves cape, each with the same default of 0.
        if(ekipmanTurIndex == 0)
        {
            switch (ekipmanIndex)
            {
                case 0:
                    return 12;
                case 1:
                    return 30;
                case 2:
                    return 50;
                case 3:
                    return 80;
                case 4:
                    return 120;
                case 5:
                    return 175;
                default:
                    return 0;
            }
        }
        else
        {
            switch (ekipmanIndex)
            {
                case 0:
                    return 15;
                case 1:
                    return 30;
                case 2:
                    return 50;
                case 3:
                    return 80;
                case 4:
                    return 125;
                case 5:
                    return 200;
                default:
                    return 0;
            }
        }
        
    }
    int ekipmanCanDondur(int ekipmanTurIndex, int ekipmanIndex)
    {
        // Table 0 serves trousers and table 1 serves shoes, each with the same default of 0.
        if(ekipmanTurIndex == 0)
        {
            switch (ekipmanIndex)
            {
                case 0:
                    return 30;
                case 1:
                    return 75;
                case 2:
                    return 120;
                case 3:
                    return 180;
                case 4:
                    return 250;
                case 5:
                    return 330;
                default:
                    return 0;
            }
        }
        else
        {
            switch (ekipmanIndex)
            {
                case 0:
                    return 50;
                case 1:
                    return 110;
                case 2:
                    return 180;
                case 3:
                    return 250;
                case 4:
                    return 320;
                case 5:
                    return 400;
                default:
                    return 0;
            }
        }
        
    }
    #endregion
    #endregion
    void ozellikAta()
    {
        // Each worn sprite name is looked up in its own category array; a placeholder not found
        // there gives -1 and so a stat of 0.
        int kaskIndex = ekipmanIndexDondurIsmeGore(kaskResimler, kullanilanEsyalar[0].sprite.name);
        int eldivenIndex = ekipmanIndexDondurIsmeGore(eldivenResimler, kullanilanEsyalar[3].sprite.name);
        int zirhIndex = ekipmanIndexDondurIsmeGore(zirhResimler, kullanilanEsyalar[1].sprite.name);
        int pelerinIndex = ekipmanIndexDondurIsmeGore(pelerinResimler, kullanilanEsyalar[2].sprite.name);
        int pantolonIndex = ekipmanIndexDondurIsmeGore(pantolonResimler, kullanilanEsyalar[4].sprite.name);
        int ayakkabiIndex = ekipmanIndexDondurIsmeGore(ayakkabiResimler, kullanilanEsyalar[5].sprite.name);

        int ekipmanSaldiriKaskStat = ekipmanSaldiriDondur(0,kaskIndex);
        int ekipmanSaldiriEldivenStat = ekipmanSaldiriDondur(1,eldivenIndex);

        int ekipmanDefansZirhStat = ekipmanDefansDondur(0,zirhIndex);
        int ekipmanDefansPelerinStat = ekipmanDefansDondur(1,pelerinIndex);

        int ekipmanCanPantolonStat = ekipmanCanDondur(0, pantolonIndex);
        int ekipmanCanAyakkabiStat = ekipmanCanDondur(1, ayakkabiIndex);

        // Example: a helmet at position 2 (50) plus gloves at position 0 (20, from table 1) gives
        // toplamSaldiri 70.
        toplamSaldiri = ekipmanSaldiriKaskStat + ekipmanSaldiriEldivenStat;
        toplamDefans = ekipmanDefansZirhStat + ekipmanDefansPelerinStat;
        toplamCan = ekipmanCanPantolonStat + ekipmanCanAyakkabiStat;

        // The totals are saved under fixed keys after every change.
        PlayerPrefs.SetInt("ekipmanSaldiri",toplamSaldiri);
        PlayerPrefs.SetInt("ekipmanDefans", toplamDefans);
        PlayerPrefs.SetInt("ekipmanCan", toplamCan);


    }
    #endregion
}
