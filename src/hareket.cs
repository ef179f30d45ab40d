/*
 * Moves and turns the player, keeps its stats and level in step with PlayerPrefs, and opens and
 * closes the menu panels. Start writes the first-run defaults once, then shows or hides each enemy
 * according to its saved state. Every frame, Update reloads the stats, pushes them into the
 * savasScript on playerSavasKisim and turns experience into levels. LateUpdate then drives the
 * animator speed and turns the model relative to the main camera. The win and lose close methods
 * hand cleanup to savasScript and switch the music back.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
public class hareket : MonoBehaviour
{
    //hareket ile ilgili
    public float inputX;
    public float inputZ;
    public float gecikmeHizi; // hiz hesaplama hizi
    public float maxHiz; // plsayer can maximum kacinci birimde hareket edebilir
    /// <summary>
    /// Multiplies Time.deltaTime to give the Slerp factor in donme; at 60 fps a value of 10 covers
    /// about a sixth of the remaining angle each frame.
    /// </summary>
    [Range(1, 20)]
    public float donmeHizi;
    public Transform model;
    private Animator anim;
    public Vector3 yon;
    private Camera mainCam;
    public Vector3 konum;

    public int saldiri;
    public int defans;
    public int can;
    public int karakterSeviye;
    public int tecrube;

    public TextMeshProUGUI ozelliktmp;
    public TextMeshProUGUI karakterSeviyetmp;
    public TextMeshProUGUI tecrubetmp;

    //paneller
    public GameObject cantaKisim; // canta acildiginda acilan kisim
    public GameObject playerSavasKisim; //savas kisimdaki katarkter icin
    public GameObject karakterOzellikKisim; 
    public GameObject yetenekKisim;
    public GameObject karakterOzellikler;
    public GameObject kazanmaKisim; //savası kazanınca çıkan kisim
    public GameObject kaybetmeKisim; //savası kaybetmeki çıkan kisim

    public Image tecrubeImg;

    /// <summary>
    /// Each enemy's GameObject name is its PlayerPrefs key; dusmanScript.kazanmaDurumAta stores
    /// "öldü" under its own object name, and dusmanKontrol reads that value back.
    /// </summary>
    public GameObject[] tumDusmanlar; //savasılmayanlar yok olmucak ve bitti yazisi var
    public sesScript sesScriptObjesi; //karakterdeki Ses scriptini buraya atlayarak ses kayitini yapiyor

    private void Start()
    {
        anim = GetComponent<Animator>();
        mainCam = Camera.main;
        //eger oyun ilk calistirilirsa degerler atansın diye var
        if (!PlayerPrefs.HasKey("oyunBasladi"))
        {
            ilkDegerAta();
        }
        // Runs after seeding on every start; it also re-enables any enemy that is not marked, so
        // scene state always follows the saved data.
        dusmanKontrol();
    }

    private void Update()
    {
        ozellikAta(); //karakterin degerlerini atar bu fonskiyon
    }
    private void dusmanKontrol()// burda da eger savasıldı ise savasılan dusmanlar yok olur
    {
        foreach (GameObject dusman in tumDusmanlar)
        {
            // An enemy that has never been beaten has no matching saved value and stays active.
            if(PlayerPrefs.GetString(dusman.name) == "öldü")
            {
                dusman.SetActive(false);
            }
            else
            {
                dusman.SetActive(true);
            }
        }
    }
    private void LateUpdate()
    {
        // Movement runs before turning so donme uses the yon computed this frame.
        hareketEt();
        donme();
    }

    private void ozellikAta() // butun degerleri dogal degerden ve eklentiden alarak degerleri atar
    {
        karakterSeviye = PlayerPrefs.GetInt("karakterSeviye");

        // Each stat is the natural value plus the equipment bonus; with the first-run defaults
        // attack is 10 + 0.
        saldiri = PlayerPrefs.GetInt("dogalSaldiri") + PlayerPrefs.GetInt("ekipmanSaldiri");
        defans = PlayerPrefs.GetInt("dogalDefans") + PlayerPrefs.GetInt("ekipmanDefans");
        can = PlayerPrefs.GetInt("dogalCan") + PlayerPrefs.GetInt("ekipmanCan");
        tecrube = PlayerPrefs.GetInt("kazanilanTecrube");
        // The text and fill use experience from before the level loop, so on the frame it passes
        // 1000 they show the raw total, and the next frame shows the remainder.
        tecrubetmp.text = tecrube.ToString() + "/" + 1000.ToString();
        tecrubeImg.fillAmount = (float)tecrube / 1000;

        karakterSeviyetmp.text = karakterSeviye.ToString();

        // Written every frame, so baslangicCan is reset to the full current health each frame.
        playerSavasKisim.GetComponent<savasScript>().saldiri = saldiri;
        playerSavasKisim.GetComponent<savasScript>().defans = defans;
        playerSavasKisim.GetComponent<savasScript>().can = can;
        playerSavasKisim.GetComponent<savasScript>().baslangicCan = can;

        int ozellikGelistirmePuani = PlayerPrefs.GetInt("ozellikGelistirmePuani");
        int yetenekGelistirmePuani = PlayerPrefs.GetInt("yetenekGelistirmePuani");
        // Each pass spends 1000 experience; for example, 2350 makes two passes, leaving 350 and
        // giving +2 levels, +10 stat points and +2 skill points.
        while(true) 
        {

            if (tecrube >= 1000)
            {
                tecrube -= 1000;

                ozellikGelistirmePuani += 5;
                yetenekGelistirmePuani += 1;
                karakterSeviye += 1;

            }
            else
                break;
            
        }
        // Saving the reduced experience stops the next frame from granting the same levels again.
        PlayerPrefs.SetInt("kazanilanTecrube", tecrube);
        PlayerPrefs.SetInt("karakterSeviye", karakterSeviye);
        PlayerPrefs.SetInt("yetenekGelistirmePuani", yetenekGelistirmePuani);
        PlayerPrefs.SetInt("ozellikGelistirmePuani", ozellikGelistirmePuani);
        
        //degerlerin oldugu texttmp
        ozelliktmp.text = "<sprite index=2><color=red>" + saldiri.ToString() + "</color>\n<sprite index=0><color=orange>"
            + defans.ToString() + "</color>\n<sprite index=1><color=green>" + can.ToString() + "</color>";


    }
    private void hareketEt() // karakterin hareketti bu fonskiyonla hallaledildi
    {
        // Holding Shift scales the axes and the cap by 5 instead of 2; full forward while walking
        // gives yon (0,0,2) and a speed of 2.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            inputX = 5 * Input.GetAxis("Horizontal");
            inputZ = 5 * Input.GetAxis("Vertical");
            maxHiz = 5;
        }
        else
        {
            inputX = 2 * Input.GetAxis("Horizontal");
            inputZ = 2 * Input.GetAxis("Vertical");
            maxHiz = 2;
        }
        yon = new Vector3(inputX, 0, inputZ);

        if (inputX == 0 && inputZ == 0)
        {
            // Set at once with no damping, unlike the moving branch, which eases toward the new
            // value.
            anim.SetFloat("hiz", -1);
        }
        else
        {
            // Eases "hiz" toward the clamped input magnitude over gecikmeHizi seconds; the camera
            // is moved to follow only while there is input.
            anim.SetFloat("hiz", Vector3.ClampMagnitude(yon, maxHiz).magnitude, gecikmeHizi, Time.deltaTime * 10);
            mainCam.GetComponent<kameraScript>().hareketEtti();
        }
    }

    private void donme() //karakterin kamera tarafından baktigi yöne donmesi için
    {
        //modelimin gitmesi gereken yönle baktigi yönü ayarlayip modelimizin zıplamadan düz bir sekilde yürüyebilmesi
        Vector3 donY = mainCam.transform.TransformDirection(yon);
        // Zeroing y keeps the model upright even when the camera is tilted.
        donY.y = 0;
        model.forward = Vector3.Slerp(model.forward, donY, Time.deltaTime * donmeHizi);
    }

    /// <summary>
    /// Each open method hides karakterOzellikler and its matching close method shows it again, each
    /// with a click sound.
    /// </summary>
    public void cantaAc()
    {
        sesScriptObjesi.tiklamaSes.Play();
        cantaKisim.SetActive(true);
        karakterOzellikler.SetActive(false);
    }
    public void cantaKapat()
    {
        sesScriptObjesi.tiklamaSes.Play();
        cantaKisim.SetActive(false);
        karakterOzellikler.SetActive(true);
    }

    public void karakterOzellikAc()
    {
        sesScriptObjesi.tiklamaSes.Play();
        karakterOzellikKisim.SetActive(true);
        karakterOzellikler.SetActive(false);
    }
    public void karakterOzellikKapat()
    {
        sesScriptObjesi.tiklamaSes.Play();
        karakterOzellikKisim.SetActive(false);
        karakterOzellikler.SetActive(true);
    }

    public void yeteneklerAc()
    {
        sesScriptObjesi.tiklamaSes.Play();
        yetenekKisim.SetActive(true);
        karakterOzellikler.SetActive(false);
    }
    public void yeteneklerKapat()
    {
        sesScriptObjesi.tiklamaSes.Play();
        yetenekKisim.SetActive(false);
        karakterOzellikler.SetActive(true);
    }

    private void ilkDegerAta() // oyun basınca sadece bir kez olacak sekilde çalışan fonksiyonu
    {
        PlayerPrefs.SetString("oyunBasladi", "true");
        //baslangıc niteligi
        PlayerPrefs.SetInt("karakterSeviye", 1);
        PlayerPrefs.SetInt("yetenek1Seviye", 1);
        PlayerPrefs.SetInt("yetenek2Seviye", 1);
        PlayerPrefs.SetInt("yetenek3Seviye", 1);
        PlayerPrefs.SetInt("yetenek4Seviye", 1);
        PlayerPrefs.SetInt("yetenek5Seviye", 1);

        // The base stats 10, 8 and 60 match the level-0 values that karakterOzellikScript computes
        // from the saved stat levels.
        PlayerPrefs.SetInt("dogalSaldiri", 10);
        PlayerPrefs.SetInt("dogalSaldiriSeviye", 0);
        PlayerPrefs.SetInt("ekipmanSaldiri", 0);
        PlayerPrefs.SetInt("dogalDefans", 8);
        PlayerPrefs.SetInt("dogalDefansSeviye", 0);
        PlayerPrefs.SetInt("ekipmanDefans", 0);
        PlayerPrefs.SetInt("dogalCan", 60);
        PlayerPrefs.SetInt("dogalCanSeviye", 0);
        PlayerPrefs.SetInt("ekipmanCan", 0);
        PlayerPrefs.SetInt("kazanilanTecrube", 0);

        PlayerPrefs.SetInt("ozellikGelistirmePuani", 0);
        PlayerPrefs.SetInt("yetenekGelistirmePuani", 0);


        // The same yetenekScript component is reused for all five skills, so its index and level
        // are set before each call.
        for(int i = 1; i<=5; i++)//5 tane yetenek
        {
            GetComponent<yetenekScript>().yetenekIndex = i;
            GetComponent<yetenekScript>().yetenekSeviye = 1;
            GetComponent<yetenekScript>().yetenekSeviyeBelirle();
        }

    }

    /// <summary>
    /// Re-enables the given player object, hands enemy cleanup to savasScript.ustObjeYokEt, then
    /// swaps the win music for the main music.
    /// </summary>
    public void kazanmaKapat(GameObject player)//ses ve degerler atama fonsiyonu
    {
        kazanmaKisim.SetActive(false);
        player.SetActive(true);
        playerSavasKisim.GetComponent<savasScript>().ustObjeYokEt();
        sesScriptObjesi.kazanmaSes.Stop();
        sesScriptObjesi.anaSes.Play();
    }
    public void kaybetmeKapat(GameObject player)//ses ve degerler atama fonsiyonu
    {
        kaybetmeKisim.SetActive(false);
        player.SetActive(true);
        // Lose cleanup goes through savasScript.kaybetmeDurumIslem, and the lose music is replaced
        // by the main music.
        playerSavasKisim.GetComponent<savasScript>().kaybetmeDurumIslem();
        sesScriptObjesi.kaybetmeSes.Stop();
        sesScriptObjesi.anaSes.Play();
    }


}
