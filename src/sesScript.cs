using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One shared object owns all menu and battle sounds. Battle scripts reach it through
/// hareket.sesScriptObjesi.
/// </summary>
public class sesScript : MonoBehaviour
{
    public GameObject ayarlarKisim;  //kullanıcı ayarları kısmı
    public GameObject karakterOzellikKisim;  //kullanıcı karakter özellik kısmı aşağıdaki kısım

    public Slider oyunSesiSlider;  //oyun sesi ayarları
    public Slider muzikSesiSlider;  //müzik sesi ayarları

    public AudioSource anaSes;  //ana sesler
    public AudioSource aksiyonSes;  //aksiyon sesleri
    public AudioSource kazanmaSes;  //kazanma sonucu sesler
    public AudioSource kaybetmeSes;  //kaybetme sonucu sesleri
    public AudioSource tiklamaSes;  //tıklama sesleri
    public AudioSource slotSes;  //ana sahnede slot açıldıktan sonra ses çıkması

    void Start()
    {
        // Defaults are set on every start, so slider positions are not kept between runs.
        oyunSesiSlider.value = 0.25f;  //oyun seslerinin volune başlangıç değeri düşürme
        muzikSesiSlider.value = 0.1f;  //müzik seslerinin volune başlangıç değeri düşürme
        // The order of the six AudioSource components on this object fixes each role. Fewer than
        // six throws here.
        anaSes = GetComponents<AudioSource>()[0];  //burada GetComponents sayesinde sıras bazlı sesleri işleme alma
        aksiyonSes = GetComponents<AudioSource>()[1];
        kazanmaSes = GetComponents<AudioSource>()[2];
        kaybetmeSes = GetComponents<AudioSource>()[3];
        tiklamaSes = GetComponents<AudioSource>()[4];
        slotSes = GetComponents<AudioSource>()[5];
    }

    private void Update()
    {
        sesDegerleriniAta();
    }

    void sesDegerleriniAta()  //ses değeri atama methodumuz
    {
        // Result and action tracks follow the music slider, and clicks and slots follow the game
        // slider. Writing every frame keeps volumes in step with the sliders.
        anaSes.volume = muzikSesiSlider.value;
        aksiyonSes.volume = muzikSesiSlider.value;
        kazanmaSes.volume = muzikSesiSlider.value;
        kaybetmeSes.volume = muzikSesiSlider.value;
        tiklamaSes.volume = oyunSesiSlider.value;
        slotSes.volume = oyunSesiSlider.value;
    }

    public void ayarlarKisimAc()  //ayar kısmını açmak için
    {
        tiklamaSes.Play();  //tıklama sesi çal
        ayarlarKisim.SetActive(true);  //belirlediğimiz ayarlar kısmını aktif et
        karakterOzellikKisim.SetActive(false);   //ayarlar kısmının visibilitysi icin asağıdaki karakter özellik kısmını(tagi) bir şekilde görünmemesini sağla
    }

    public void ayarlarKisimKapat()  //ayar kısmını kapatmak için
    {
        tiklamaSes.Play();  //tıklama sesi çal
        ayarlarKisim.SetActive(false);  //belirlediğimiz ayarlar kısmını kapat
        karakterOzellikKisim.SetActive(true);  //belirlediğimiz karakter özellikler kısmı aktif et
    }

    public void cik()  //çıkmak için
    {
        Application.Quit();  //uygulamadan çıkar
    }

    public void sifirla()  //sıfırlamak için
    {
        // Erases all saved skill mana and percentage values too. Those read as 0 after the reload.
        PlayerPrefs.DeleteAll();  //Playerprefteki verileri sil
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); //aktif sahneyi direkt olarak başlangıca getir

    }
}
