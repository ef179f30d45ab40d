using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One enemy group in the world. It fills the info panel, starts the fight, spawns up to three
/// fighters and records the result.
/// </summary>
public class dusmanScript : MonoBehaviour
{
    public int dusmanSayisi;
    public int tecrube;

    public int maxEkipmanSayisi; // popup'ta en fazla 3 item var

    public GameObject canvas;
    public GameObject ganimetler;
    public GameObject skillKisim;

    //panller
    public GameObject bilgilendirmeKisim; // dusmanlarin cantada tıklandıgında ki kisimi
    public GameObject karakterOzellikler;
    public GameObject saldiriGostergeKisim; //dusman kendi sırasında ne gozuküyor
    public GameObject dusmanOzellikGostergeKisim;
    public GameObject normalKisim; // karakterin bilgilerini gosteren kisim
    public GameObject savasKisim; // dusmanOzellikKisim,saldirgostergekisim

    public GameObject player;
    public GameObject bilgilendirmebtnParent;//bilgiekranında btnlar soruluyorsa kapansın

    public GameObject savasbtnParent;//savasekranında btnlar soruluyorsa kapansın
    public GameObject playerSavasKisim; // savascanavasında herhangi oyunla alakali gerekli yerde bulunan gameobje

    //kameralar
    public GameObject anaKamera;
    public GameObject ikinciKamera;
    public GameObject[] dusmanOzellikleri;// canta tıklandiktan sonra hangi gameobjeleri koyacagını bulsun diye
    /// <summary>
    /// Each list holds attack, defence and health in that order. The indexes 0, 1 and 2 below
    /// depend on it.
    /// </summary>
    public List<int> dusman1;//saldiri,defans,can
    public List<int> dusman2;//saldiri,defans,can
    public List<int> dusman3;//saldiri,defans,can
    public List<List<int>> dusmanlar;
    public Sprite[] resimler;
    public Sprite[] esyalar;
    public Vector3 playerPos;
    public Vector3 dusmanRot;
    public Vector3 playerRot;
    public Vector3[] dusmanlarPos;
    public GameObject[] dusmanlarPrefab;
    public List<GameObject> uretilenObjeler;
    public TextMeshProUGUI kazanilantecrubetmp;
    public TextMeshProUGUI[] ekipmanIsimleritmp;
    public Image[] ekipmanResimleri;
    public string[] ekipmanIsimleri;
    /// <summary>
    /// Hides the walking player and copies this group's references into the shared info panel
    /// script, so its close button acts on this group.
    /// </summary>
    private void degerAta()
    {
        player.SetActive(false);
        dusmanlar = new List<List<int>> { dusman1, dusman2, dusman3 }; // 3 tane dusmanın degerlerini bir liste olarak yapıyoruz

        //normal kisimi panele atiyor
        bilgilendirmeKisim.GetComponent<dusmanScript>().normalKisim = normalKisim;
        //karaktreOzellikleri panele atiyor
        bilgilendirmeKisim.GetComponent<dusmanScript>().karakterOzellikler = karakterOzellikler;
        //bilgilendirmeKisim'ın kendisini panele atıyor
        bilgilendirmeKisim.GetComponent<dusmanScript>().bilgilendirmeKisim = bilgilendirmeKisim;
        //playeri panele atiyor
        bilgilendirmeKisim.GetComponent<dusmanScript>().player = player;
        //dusmanSayisi panele atiyor
        bilgilendirmeKisim.GetComponent<dusmanScript>().dusmanSayisi = dusmanSayisi;
        //canvasi panele atiyor
        bilgilendirmeKisim.GetComponent<dusmanScript>().canvas = canvas;


        //paneli hepsini kapatip sonra acıyor cunku daha onceden atandiysa(savastan gelindiyse) tekrar acmamasi icin
        for (int i = 0; i < 3; i++)
        {
            bilgilendirmeKisim.GetComponent<dusmanScript>().dusmanOzellikleri[i].SetActive(false);
        }

        // dusmanSayisi must not be more than 3, or than the lengths of dusmanOzellikleri and
        // resimler.
        for (int i = 0; i < dusmanSayisi; i++)//dusman sayisina gore yapiliyor
        {
            //kapali oldugu icin acip icindeki componentlerle images ve tmpleri degistiriyor
            dusmanOzellikleri[i].SetActive(true);
            // The panel prefab layout must have the image at child 0, and attack, defence and
            // health text under children 1, 2 and 3.
            dusmanOzellikleri[i].transform.GetChild(0).GetComponent<Image>().sprite = resimler[i];
            dusmanOzellikleri[i].transform.GetChild(1).GetChild(0).GetComponent<TextMeshProUGUI>().text = dusmanlar[i][0].ToString();
            dusmanOzellikleri[i].transform.GetChild(2).GetChild(0).GetComponent<TextMeshProUGUI>().text = dusmanlar[i][1].ToString();
            dusmanOzellikleri[i].transform.GetChild(3).GetChild(0).GetComponent<TextMeshProUGUI>().text = dusmanlar[i][2].ToString();
        }

    }
    public void bilgilendirmeKisimAcildi()//dusmanin panelini acip ve karakteri kapatiyor
    {
        degerAta();
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();
        bilgilendirmeKisim.SetActive(true);
        normalKisim.SetActive(false);
        karakterOzellikler.SetActive(false);
    }
    public void bilgilendirmeKisimKapatildi()//dusmanin panelini kapatip ve karakteri acıyor
    {
        bilgilendirmeKisim.SetActive(false);
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();
        karakterOzellikler.SetActive(true);
        normalKisim.SetActive(true);
        player.SetActive(true);
    }

    public void savasBaslat()//fonksiyon savasbaslat butonuna basilinca calisan fp
    {
        //paneller
        bilgilendirmebtnParent.SetActive(false);

        player.GetComponent<hareket>().sesScriptObjesi.anaSes.Stop();
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();
        player.GetComponent<hareket>().sesScriptObjesi.aksiyonSes.Play();

        karakterOzellikler.SetActive(false);
        normalKisim.SetActive(false);
        savasbtnParent.SetActive(false);

        // degerAta builds dusmanlar, which dusmanUret below reads, so it has to run first.
        degerAta();//dusmanlarin butun degerleri atiliyo

        //paneller
        this.gameObject.SetActive(false);
        skillKisim.SetActive(true);
        dusmanUret();

        anaKamera.SetActive(false);
        ikinciKamera.SetActive(true);
        savasKisim.SetActive(true);
        playerSavasKisim.SetActive(true);

        //savassnscriptindeki degerler atanıyo
        playerSavasKisim.GetComponent<savasScript>().hedefUstObje = this.gameObject;
        playerSavasKisim.GetComponent<savasScript>().oldu = false;
        playerSavasKisim.GetComponent<savasScript>().kazandi = false;
        playerSavasKisim.GetComponent<savasScript>().baslangicNoktasi = playerPos;
        playerSavasKisim.GetComponent<savasScript>().baslangicRot = playerRot;
        // The combat state is reset on each start, so an earlier fight's outcome or selected skill
        // does not carry over.
        playerSavasKisim.GetComponent<savasScript>().dusmanSayiKontrol = 0;
        playerSavasKisim.GetComponent<savasScript>().enabled = true;
        playerSavasKisim.GetComponent<savasScript>().seciliYetenekBelirle(false, false, false, false, false, false);
        playerSavasKisim.transform.position = playerPos;
        playerSavasKisim.transform.rotation = Quaternion.Euler(playerRot);
        for (int i = 0; i < 3; i++)//normal 3 dusmanin resimlerinin oldugu gameobje
        {
            if (i < dusmanSayisi) //sadece var olan dusmanlari panelde gosteriyoruz
            {
                saldiriGostergeKisim.transform.GetChild(i).gameObject.SetActive(true);
                dusmanOzellikGostergeKisim.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                //yoksa panel baslayınca hepsini acıyordu
                saldiriGostergeKisim.transform.GetChild(i).gameObject.SetActive(false);
                dusmanOzellikGostergeKisim.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    private void dusmanUret()//savasa girince dusmanlari uretiyoruz
    {
        for (int i = 0; i < dusmanSayisi; i++)
        {
            // Prefab, position and stats are matched by index i. Each spawned enemy is tracked so
            // it can be destroyed after a loss.
            GameObject uretilenObje = Instantiate(dusmanlarPrefab[i]);
            uretilenObje.transform.position = dusmanlarPos[i];
            uretilenObje.transform.rotation = Quaternion.Euler(dusmanRot);
            uretilenObje.GetComponent<savasScript>().saldiri = dusmanlar[i][0];
            uretilenObje.GetComponent<savasScript>().defans = dusmanlar[i][1];
            uretilenObje.GetComponent<savasScript>().can = dusmanlar[i][2];
            uretilenObje.GetComponent<savasScript>().hedef = playerSavasKisim;
            uretilenObje.GetComponent<savasScript>().hedefUstObje = this.gameObject;
            uretilenObje.GetComponent<savasScript>().baslangicNoktasi = dusmanlarPos[i];
            uretilenObje.GetComponent<savasScript>().baslangicRot = dusmanRot;
            uretilenObjeler.Add(uretilenObje);
        }
    }
    /// <summary>
    /// The label canvas appears within 7 units of the player and turns toward the camera.
    /// </summary>
    private void Update()//player yaklasinca canvas gozukuyor
    {
        if (Vector3.Distance(player.transform.position, this.gameObject.transform.position) < 7)
        {
            canvas.SetActive(true);
            canvas.transform.LookAt(Camera.main.transform);
        }
        else
            canvas.SetActive(false);
    }
    public void kazanmaDurumAta()
    {
        //equipler varsa acılıyor
        if (esyalar.Length > 0)
        {
            ganimetler.SetActive(true);
        }
        else
        {
            ganimetler.SetActive(false);
        }
        //equipler atanıyor
        for (int i = 0; i < maxEkipmanSayisi; i++)
        {
            if (i < esyalar.Length)
            {
                ekipmanResimleri[i].sprite = esyalar[i];
                ekipmanIsimleritmp[i].text = ekipmanIsimleri[i];
                // Loot is saved under its own name as the key, so getting the same item again only
                // sets the same key.
                PlayerPrefs.SetString(ekipmanIsimleri[i], ekipmanIsimleri[i]);
                ekipmanResimleri[i].gameObject.SetActive(true);
            }
            else
            {
                ekipmanResimleri[i].gameObject.SetActive(false);

            }
        }


        //tecrube atanıyor


        kazanilantecrubetmp.text = "Kazanılan Tecrübe:" + tecrube.ToString();
        int guncelTecrube = PlayerPrefs.GetInt("kazanilanTecrube");
        // Experience is added to the saved total. The player's ozellikAta turns it into levels on
        // the next frame.
        PlayerPrefs.SetInt("kazanilanTecrube", guncelTecrube + tecrube);

        //PlayerPrefs'te bu dusmani sakliyoruz tekrar cikmamasi icin ve oyun her acildiginda dusmanKontrolle degerleri
        //okuyorum
        PlayerPrefs.SetString(this.gameObject.name, "öldü");


    }
    public void kaybetmeDurumAta()
    {
        //paneller
        bilgilendirmebtnParent.SetActive(true);
        karakterOzellikler.SetActive(true);
        normalKisim.SetActive(true);
        savasbtnParent.SetActive(true);
        // The object is turned off and then back on, which re-runs its OnDisable and OnEnable
        // callbacks.
        this.gameObject.SetActive(false);
        anaKamera.SetActive(true);
        ikinciKamera.SetActive(false);
        savasKisim.SetActive(false);
        playerSavasKisim.SetActive(false);
        playerSavasKisim.GetComponent<savasScript>().hedefUstObje = null;

        //bunu acıyoruz geri
        this.gameObject.SetActive(true);
        //dusmanlar yok ediyorum 
        for (int i = 0; i < dusmanSayisi; i++)
        {
            Destroy(uretilenObjeler[i]);
        }
        uretilenObjeler.Clear();//degerleri de sil

    }

    //panelleri geri acip dusmani kapatiyor ve scripti yok ediyor
    public void scriptYokEtme()
    {
        karakterOzellikler.SetActive(true);
        normalKisim.SetActive(true);
        this.gameObject.SetActive(false);
        anaKamera.SetActive(true);
        ikinciKamera.SetActive(false);
        savasKisim.SetActive(false);
        Destroy(this, 0.2f);

    }
}
