using UnityEngine;
using TMPro;

/// <summary>
/// Stat-point panel. Each level of a stat adds 3 attack, 2 defence or 10 health on top of bases of
/// 10, 8 and 60.
/// </summary>
public class karakterOzellikScript : MonoBehaviour
{
    //neler kullanıcaz
    //saldiri özelligi
    public TextMeshProUGUI saldiritmp;
    //defans özelligi
    public TextMeshProUGUI defanstmp;
    //can özelligi
    public TextMeshProUGUI cantmp;
    //kac puaniniz kaldigini gormek icin
    public TextMeshProUGUI ozellikGelistirmePuanitmp;

    //gerekli puani gostermek istediğimiz textler
    public TextMeshProUGUI saldiriGerekliPuantmp;
    public TextMeshProUGUI defansGerekliPuantmp;
    public TextMeshProUGUI canGerekliPuantmp;

    //atama yaptıgımız degiskenler
    public int saldiri;

    public int saldiriGerekliPuan;
    public int defansGerekliPuan;
    public int canGerekliPuan;

    public int defans;
    public int can;

    public int saldiriSeviye;
    public int defansSeviye;
    public int canSeviye;

    public int ozellikGelistirmePuani;

    public GameObject player;

    //input deger icin kullandıgımız tmpler

    public TMP_InputField saldiriGerekliPuanInput;
    public TMP_InputField defansGerekliPuanInput;
    public TMP_InputField canGerekliPuanInput;

    /// <summary>
    /// Reloads on every opening, so points gained while the panel was closed are shown.
    /// </summary>
    private void OnEnable()//gameobjesi acıldıginda calisir
    {
        ozellikAta();
    }
    private void ozellikAta()
    {
        //eskisinden carparak yeni degeri bulatıyoruz
        //saldiri
        saldiriSeviye = PlayerPrefs.GetInt("dogalSaldiriSeviye");
        defansSeviye = PlayerPrefs.GetInt("dogalDefansSeviye");
        canSeviye = PlayerPrefs.GetInt("dogalCanSeviye");

        // Base stats are rebuilt from levels alone. For example, attack level 4 gives 10 + 4*3 =
        // 22.
        saldiri = 10 + saldiriSeviye * 3;
        defans = 8 + defansSeviye * 2;
        can = 60 + canSeviye * 10;

        //kalanPuan
        ozellikGelistirmePuani = PlayerPrefs.GetInt("ozellikGelistirmePuani");

        //bütün texttmpleri degistirdik
        saldiritmp.text = saldiri.ToString() + "->" + (saldiri + 3).ToString();
        defanstmp.text = defans.ToString() + "->" + (defans + 2).ToString();
        cantmp.text = can.ToString() + "->" + (can + 10).ToString();
        ozellikGelistirmePuanitmp.text = ozellikGelistirmePuani.ToString();




        //dogalsaldiri gibi degistirmek istediklerimizi kaydediyoruz
        PlayerPrefs.SetInt("dogalSaldiri", saldiri);
        PlayerPrefs.SetInt("dogalDefans", defans);
        PlayerPrefs.SetInt("dogalCan", can);
        // Puts the requested amounts back to 1 after every refresh, including after each upgrade.
        resetle();


    }

    public void saldiriYukselt()
    {
        // The requested amount of points is spent at once, and each point adds one level.
        if (ozellikGelistirmePuani >= saldiriGerekliPuan)
        {
            //degerleri degistiriyoruz
            ozellikGelistirmePuani -= (saldiriGerekliPuan);
            saldiriSeviye += saldiriGerekliPuan;


            //yeniledigimiz degerleri kaydediyoruz
            PlayerPrefs.SetInt("ozellikGelistirmePuani", ozellikGelistirmePuani);

            // This sum is overwritten by ozellikAta below, which rebuilds attack as 10 + level*3.
            saldiri += 3 * saldiriSeviye;
            PlayerPrefs.SetInt("dogalSaldiri", saldiri);
            PlayerPrefs.SetInt("dogalSaldiriSeviye", saldiriSeviye);
        }
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();
        ozellikAta();//yaniledigimiz degerleri atiyoruz
    }
    public void defansYukselt()
    {
        if (ozellikGelistirmePuani >= defansGerekliPuan)
        {
            //degerleri degistiriyoruz
            ozellikGelistirmePuani -= (defansGerekliPuan);
            defansSeviye += defansGerekliPuan;

            //yeniledigimiz degerleri kaydediyoruz
            PlayerPrefs.SetInt("ozellikGelistirmePuani", ozellikGelistirmePuani);

            // Replaced by ozellikAta below, which rebuilds defence as 8 + level*2.
            defans += 2 * defansSeviye;
            PlayerPrefs.SetInt("dogalDefans", defans);
            PlayerPrefs.SetInt("dogalDefansSeviye", defansSeviye);
        }
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();
        ozellikAta();//yaniledigimiz degerleri atiyoruz
    }
    public void canYukselt()
    {
        if (ozellikGelistirmePuani >= canGerekliPuan)
        {
            //degerleri degistiriyoruz
            ozellikGelistirmePuani -= (canGerekliPuan);
            canSeviye += canGerekliPuan;

            //yeniledigimiz degerleri kaydediyoruz
            PlayerPrefs.SetInt("ozellikGelistirmePuani", ozellikGelistirmePuani);

            // Replaced by ozellikAta below, which rebuilds health as 60 + level*10.
            can += 5 * canSeviye;
            PlayerPrefs.SetInt("dogalCan", can);
            PlayerPrefs.SetInt("dogalCanSeviye", canSeviye);
        }
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();
        ozellikAta();//yaniledigimiz degerleri atiyoruz
    }

    /// <summary>
    /// Gives back every stat level as points. For example, levels 3/1/2 return 6 points and all
    /// levels go to 0.
    /// </summary>
    public void ozellikSifirla()
    {
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();

        saldiriSeviye = PlayerPrefs.GetInt("dogalSaldiriSeviye");
        defansSeviye = PlayerPrefs.GetInt("dogalDefansSeviye");
        canSeviye = PlayerPrefs.GetInt("dogalCanSeviye");

        PlayerPrefs.SetInt("dogalSaldiriSeviye", 0);
        PlayerPrefs.SetInt("dogalDefansSeviye", 0);
        PlayerPrefs.SetInt("dogalCanSeviye", 0);

        // One level costs one point, so the refund equals the sum of the levels.
        int gelistirmePuani = saldiriSeviye + defansSeviye + canSeviye;

        // Adds the refund to the point count cached when the panel was last refreshed.
        PlayerPrefs.SetInt("ozellikGelistirmePuani",ozellikGelistirmePuani+gelistirmePuani);
        ozellikAta();
    }

    //inputlar girildiginde onaları kontrol edip textleri degistiriyor
    public void saldiriDegerGirildi()
    {
        degerKontrol(out saldiriGerekliPuan, saldiriGerekliPuanInput, saldiri, 3, saldiritmp);
        saldiriGerekliPuantmp.text = (-saldiriGerekliPuan).ToString();
    }
    public void defansDegerGirildi()
    {
        degerKontrol(out defansGerekliPuan, defansGerekliPuanInput, defans, 2, defanstmp);
        defansGerekliPuantmp.text = (-defansGerekliPuan).ToString();
    }
    public void canDegerGirildi()
    {
        degerKontrol(out canGerekliPuan, canGerekliPuanInput, can, 10, cantmp);
        canGerekliPuantmp.text = (-canGerekliPuan).ToString();
    }

    //burda hepsi aynı koda kısaltıyoruz ama referansla atıyoruz parametreyi
    //input verildiginde kontrol ediyoruz
    //ilk deger atamasında tıkladıgımız yere gore bakıp girildiginde degisen textleri seciyoruz
    private void degerKontrol(out int gerekliPuan, TMP_InputField gerekliInputTmp, int ozellik, int ozellikCarpani, TextMeshProUGUI ozelliktmp)
    {
        // Normalizes the typed amount to a whole number of at least 1 and previews the stat after
        // spending it. An empty field becomes 1.
        string deger = gerekliInputTmp.text;
        if (deger.Length == 0)//eger verilen deger bossa 1 koyar
        {
            gerekliPuan = 1;
            gerekliInputTmp.text = gerekliPuan.ToString();
        }
        else
        {
            // input "021" gibi bir deger verilmisse "21" yapıyoruz
            if (deger[0] == '0' && deger.Length > 1)
            {
                deger = deger.Substring(1);
                int.TryParse(deger, out gerekliPuan);
                gerekliInputTmp.text = deger;
            }
            else if (deger == "0") // eger "0"diye verilmisse 1 yap diyoruz
            {
                deger = "1";
                gerekliPuan = int.Parse(deger);
                gerekliInputTmp.text = deger;
            }
            // Text that is not a number, or is too large for an int, reads as 0 and so becomes 1.
            int.TryParse(deger, out int girilenDeger);
            if (girilenDeger > 0)  //bunlardan bagimsiz 0'dan buyukse devam
            {
                gerekliPuan = girilenDeger;
                gerekliInputTmp.text = gerekliPuan.ToString();
            }
            else // değilse degerleri 1 yap
            {
                gerekliPuan = 1;
                gerekliInputTmp.text = gerekliPuan.ToString();
            }
        }
        // Preview example: attack 22 with multiplier 3 and an amount of 4 shows "22->34".
        ozelliktmp.text = ozellik.ToString() + "->" + (ozellik + ozellikCarpani * gerekliPuan).ToString();
    }


    //textleri sıfırlıyoruz, PlayerPrefs'i degil
    private void resetle()
    {
        //degerleri 1 yaptık
        saldiriGerekliPuan = 1;
        defansGerekliPuan = 1;
        canGerekliPuan = 1;

        //inputlara 1 yaziyoruz
        saldiriGerekliPuanInput.text = saldiriGerekliPuan.ToString();
        defansGerekliPuanInput.text = defansGerekliPuan.ToString();
        canGerekliPuanInput.text = canGerekliPuan.ToString();
        //ilk acildiginda texttmpleride -1 yapiyoruz
        saldiriGerekliPuantmp.text = (-saldiriGerekliPuan).ToString();
        defansGerekliPuantmp.text = (-defansGerekliPuan).ToString();
        canGerekliPuantmp.text = (-canGerekliPuan).ToString();
    }
}
