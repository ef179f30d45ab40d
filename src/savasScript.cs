using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;



/// <summary>
/// One instance sits on the player and one on each enemy; the tag "Player" decides which branch of
/// every method runs. On enemies, hedef is the player; on the player, hedef is the enemy chosen in
/// dusmanSec.
/// </summary>
public class savasScript : MonoBehaviour
{
    public int saldiri; //saldırı değeri
    public int defans; //savunma değeri
    /// <summary>
    /// Percentage bonus on the player's attack, read from PlayerPrefs in dusmanSec for the chosen
    /// skill; saldiriYap only uses it on the player side.
    /// </summary>
    public int yuzde;
    public float can; //can değeri
    public float baslangicCan; // karakterin başlangıçtaki cani
    public float mana; //mana değeri  
    public float manaMax;
    public int secilenSaldiriIndex;  //kullanıcının seçtiği saldiri indexi
    /// <summary>
    /// Enemy-only counter: every third strike plays attack2 and the counter goes back to 0, so the
    /// pattern is attack, attack, attack2.
    /// </summary>
    public int saldiriSayisi;  //3'e kadar olan saldırı sayısı ataması
    /// <summary>
    /// On the player, counts dead enemies. Each enemy adds 1 to its hedef's value once, when it
    /// dies, and Update declares the win when this equals the spawned count.
    /// </summary>
    public int dusmanSayiKontrol;

    //meta veriler

    public GameObject skillKisim;  //karakterlerin yeteneklerini seçtiğimiz kısım
    public GameObject kazanmaKisim;
    public GameObject kaybetmeKisim;
    public GameObject hedef;  //verlen karakter
    public GameObject hedefUstObje;  //karakterleri barındıran obje
    public GameObject dusmanOzellikKisim;  //düşmanların özelliklerini görüntüleyeceğimiz kısım
    public GameObject dusmanOzellikGosterge;
    public GameObject saldiriGostergeKisim;
    public GameObject yetenek1SeciliImg;   //1.yetenek karakterlerin saldırma animasyonu için
    public GameObject yetenek2SeciliImg;   //2.yetenek karakterlerin saldırma animasyonu için
    public GameObject yetenek3SeciliImg;   //3.yetenek karakterlerin saldırma animasyonu için
    public GameObject yetenek4SeciliImg;   //4.yetenek karakterlerin saldırma animasyonu için
    public GameObject yetenek5SeciliImg;   //5.yetenek karakterlerin saldırma animasyonu için
    public GameObject player;

    Animator anim;

    public bool savasDurum;
    public bool geriDonusDurum;
    public bool oldu;
    public bool kazandi;

    public Vector3 baslangicNoktasi;
    public Vector3 baslangicRot;

    /// <summary>
    /// Static, so every instance shares one turn pointer: -1 while the player picks, otherwise the
    /// index of the enemy whose turn is running.
    /// </summary>
    public static int dusmanIndex;

    public TextMeshProUGUI manatmp;  //manayı ekrana yazdırma
    public TextMeshProUGUI cantmp;   //canı ekrana yazdırma
    public TextMeshProUGUI dusmanOzelliktmp;  //düşmanları özelliklerini ekrana yazdırma
    public TextMeshProUGUI hasartmp;  //hasarı ekrana yazdırma

    public Image canbar; //bar işlemleri
    public Image manabar;
    public Image dusmanResim;  //düşmanlarının özelliklerini gösterirken resimlerini görüntüleme

    public GameObject[] yetenekler;
    public GameObject[] dusmanSecimButonlari;
    public GameObject[] dusmanOzellikGostericileri;

    public AudioSource saldirma;
    public AudioSource olme;

    void Start()
    {
        anim = GetComponent<Animator>();  //Animator componetimi alıp isimlendiriyoruz
        // Relies on the component order on this object: the first AudioSource is the attack sound
        // and the second the death sound. Fewer than two throws here.
        saldirma = GetComponents<AudioSource>()[0];
        olme = GetComponents<AudioSource>()[1];
        mana = 0;
        dusmanIndex = -1;  //-1
        manaMax = 100f;
        saldiriSayisi = 0;
        // Volume is read once at start, so later moves of the game-sound slider do not reach these
        // two sources.
        saldirma.volume = hedefUstObje.GetComponent<dusmanScript>().player.GetComponent<hareket>().sesScriptObjesi.oyunSesiSlider.value;
        olme.volume = hedefUstObje.GetComponent<dusmanScript>().player.GetComponent<hareket>().sesScriptObjesi.oyunSesiSlider.value;
    }
    void Update()
    {
        if (gameObject.tag == "Player") //eğer kutumuzun tagi "Player" 'a eşitse
        {   
            ozellikAta();  //özellikleri ata

            // The kazandi flag makes this fire only once. Without it the win screen would be
            // scheduled again every frame.
            if (dusmanSayiKontrol == hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler.Count && !kazandi) //eğer öldürülen düşman sayısı ürettiğimiz objelerin sayısına eşitse ve henüz kazanmadıysak
            {
                kazandi = true;
                skillKisim.SetActive(false);  //skill kısmını kapat
                // The 4 second delay gives the last death animation and damage text time to play
                // before the win screen.
                Invoke("kontrolEt", 4);
            }

            // Keys 1 to 5 follow the same rules as the buttons: only while the skill panel shows,
            // the enemy stats panel is closed, and the button is interactable under the current
            // mana.
            if(skillKisim.activeSelf && !dusmanOzellikKisim.activeSelf)  //eğer skillkisim aktifse(gözüküyorsa) ve düşman özellik kısmı kapalıysa
            {
                if (Input.GetKeyDown(KeyCode.Alpha1)&&yetenekler[0].GetComponent<Button>().interactable == true)
                {
                    saldiri1();
                }
                else if (Input.GetKeyDown(KeyCode.Alpha2) && yetenekler[1].GetComponent<Button>().interactable == true)
                {
                    saldiri2();
                }
                else if (Input.GetKeyDown(KeyCode.Alpha3) && yetenekler[2].GetComponent<Button>().interactable == true)
                {
                    saldiri3();
                }
                else if (Input.GetKeyDown(KeyCode.Alpha4) && yetenekler[3].GetComponent<Button>().interactable == true)
                {
                    saldiri4();
                }
                else if (Input.GetKeyDown(KeyCode.Alpha5) && yetenekler[4].GetComponent<Button>().interactable == true)
                {
                    saldiri5();
                }
            }
        }
        // Runs for both sides; the oldu flag makes the death trigger and the kill count happen
        // once even though can stays at or below 0.
        if (can <= 0 && !oldu)  //eğer can sağlığımız 0 ve altına düşerse ve daha önce ölmediysek
        {
            oldu = true;
            anim.SetTrigger("dead");  //dead animasyonunu tetikle
            if (gameObject.tag != "Player")  //eğer karakter objemizin tagı "Player değilse"
            {
                // hedef here must be the player, because an enemy's target is the player. A null
                // hedef at the moment of death throws.
                hedef.GetComponent<savasScript>().dusmanSayiKontrol += 1;  //düşman yok olduğunda düşman sayıcımız bir artacak.
            }
        }
    }
    /// <summary>
    /// Called through Invoke by name, so renaming this method stops the win sequence without a
    /// compile error.
    /// </summary>
    private void kontrolEt()
    {
        hedefUstObje.GetComponent<dusmanScript>().kazanmaDurumAta();  //eğer tüm düşmanları yendiysek kazanma durumunu ata 
        saldiriGostergeKisim.SetActive(false);  //saldıri gösterge kısmını kapat
        kazanmaKisim.SetActive(true);  //kazanma kısmını aç
        gameObject.SetActive(false);  //karakterimizi kapat.
        player.GetComponent<hareket>().sesScriptObjesi.aksiyonSes.Stop();
        player.GetComponent<hareket>().sesScriptObjesi.kazanmaSes.Play();
    }

    /// <summary>
    /// Called through Invoke by name from karakterOldu.
    /// </summary>
    void kaybetmeBeklet()
    {
        kaybetmeKisim.SetActive(true);  ///eğer kaybettiysek kaybetme kısmını aç
        player.GetComponent<hareket>().sesScriptObjesi.aksiyonSes.Stop();
        player.GetComponent<hareket>().sesScriptObjesi.kaybetmeSes.Play();
        gameObject.SetActive(false);  //karakteri kapat
    }

    public void kaybetmeDurumIslem()
    {
        hedefUstObje.GetComponent<dusmanScript>().kaybetmeDurumAta();  //karakterimiz yok edildiğinde kaybetme durumunu ata
    }

    public void ustObjeYokEt()
    {
        hedefUstObje.GetComponent<dusmanScript>().scriptYokEtme();  //objeyi yok etme işlemini geçekleştiren scriptin scriptYokEtme metodunu kullanmak
    }

    /// <summary>
    /// Called from an animation event at the end of the dead animation. The player
    /// waits 1 s before the lose screen, and an enemy object is destroyed after 0.5 s;
    /// uretilenObjeler entries then read as null through Unity's null check, which the turn loops
    /// use to skip dead enemies.
    /// </summary>
    public void karakterOldu() //eğer karakter yokedilirse
    {
        if (gameObject.tag == "Player")  //eğer kutumuzun tagı player ' a eşitse
        {
            Invoke("kaybetmeBeklet", 1f);  //kaybettiğimizde 1 saniye bekletme
        }
        else  //değilse
        {
            Destroy(gameObject, 0.5f);  //karakteri 0.5 saniye sonra yok et
        }
    }

    /// <summary>
    /// Movement uses fixed steps per physics tick, not per frame, so walk speed does not depend on
    /// frame rate.
    /// </summary>
    private void FixedUpdate() //sabit framede hareket
    {
        if (!oldu)  //eğer ölmediysek
        {
            // The walk is only entered while the target still exists and is active, so a target
            // that is destroyed or hidden mid-walk stops the approach.
            if (savasDurum && hedef != null && hedef.activeSelf)  //we can move
            {
                hareketVeSaldiri();  //hareket ve saldırı methodunu kullanıyoruz
            }

            if (geriDonusDurum)
            {
                geriDonus();  //geriDonus methodunu kullanıyoruz
            }
        }
    }

    public void saldirmaSes()
    {
        saldirma.Play();
    }

    public void olmeSes()
    {
        olme.Play();
    }

    void ozellikAta()  //özelliklerin ataması için
    {
        // Clamps health into 0..baslangicCan before display, so the bar fill stays in 0..1. This
        // runs only on the player; enemy can may stay negative.
        if (can >= baslangicCan)  // eğer can miktarı başlangıç canından büyük veya eşitse
        {
            can = baslangicCan;  //kaldığı can başlangıç canına eşitle
        }
        else if (can < 0)  // eğer canı 0'ın altına düşerse
        {
            can = 0;  //0'a eşitle
        }

        manatmp.text = mana.ToString();  //mana textimizin textini manaya eşitle
        cantmp.text = can.ToString();  //can traxtinin textini cana eşitle
        // baslangicCan of 0 gives a NaN or infinite fill.
        canbar.fillAmount = (can / baslangicCan); //canbarın miktarını(ne kadar dolu olduğu) can/baslangicCan
        manabar.fillAmount = (mana / manaMax); //manabarın miktarını(ne kadar dolu olduğu) mana/manaMax
        yetenekKontrol();  //yetenekKontrol methodunu kullan
    }

    void hareketVeSaldiri()  //harekete ve saldırıyı ayarlayan methodumuz
    {
        Vector3 gidilecekPos;
        if (gameObject.tag != "Player") //eğer karakterimizin tagı playerdan farklıysa
        {
            // Enemies stop 3 units short on -z of the player, and the player stops 3 units on +z
            // of its enemy, so the two face each other without overlapping.
            gidilecekPos = hedef.transform.position + new Vector3(0, 0, -3);  //gideceği pozisyonu düşmanların z ekseninden 3 eksik atıyoruz

            // The 0.3 snap distance must stay above the 0.13 step, or MoveTowards could step past
            // the threshold without ever landing inside it.
            if (Vector3.Distance(transform.position, gidilecekPos) < 0.3f)  //eğer bulunduğumuz pozisyon ile gideceği pozisyonun arasındaki uzaklık 0.3'den az ise
            {
                transform.position = gidilecekPos;  //bulunduğumuz pozisyonu gideceğimiz pozisyona eşitle
                savasDurum = false;  //savaş düşmanını false yap
                anim.SetBool("walk", false);  //walk animasyonunu false yaparak karakteri sabitleriz

                saldiriSayisi++;  //her saldırıda saldirisayisini artır
                if (saldiriSayisi == 3)  //eğer saldiriSayisi3e eşitse
                {
                    anim.SetTrigger("attack2");  //attack2 animasyonunu tetikle
                    saldiriSayisi = 0;  //saldiriSayisini 0'a eşitle
                }
                else //değilse
                {
                    anim.SetTrigger("attack");  //attack animasyonunu tetikle
                }

            }
            else  //değilse
            {
                anim.SetBool("walk", true);  //walk animasyonunu true yaparak karakteri yürütür
                // 0.13 units per FixedUpdate; at the default 0.02 s step that is 6.5 units per
                // second.
                transform.position = Vector3.MoveTowards(transform.position, gidilecekPos, 0.13f);  //karakteri gidilecek pozisyona 0.13f hızda gittir
            }

        }
        else  //eğer tagi playerse
        {
            gidilecekPos = hedef.transform.position + new Vector3(0, 0, 3);  //gidilecek pozisyonu karşı pozisyonun z eksenindn 3 birim fazla gidin

            if (Vector3.Distance(transform.position, gidilecekPos) < 0.3f)  //eğer bulunduğumuz pozisyon ile gideceği pozisyonun arasındaki uzaklık 0.3'den az ise
            {
                transform.position = gidilecekPos;  //bulunduğumuz pozisyonu gideceğimiz pozisyona eşitle
                savasDurum = false;  //savaş düşmanını false yap
                anim.SetBool("walk", false);  //walk animasyonunu false yaparak karakteri sabitleriz
                // The attack itself starts from the skill trigger. Damage and the return walk come
                // from its animation events, saldiriYap and saldiriBitir.
                saldiriBelirle();  //saldiriBelirle methodunu çağır
            }
            else //değilse
            {
                anim.SetBool("walk", true);  //walk animasyonunu true yaparak karakteri yürütür
                transform.position = Vector3.MoveTowards(transform.position, gidilecekPos, 0.13f);  //karakteri gidilecek pozisyona 0.13f hızda gittir
            }
        }


    }
    /// <summary>
    /// Walks back to the start point. On arrival the turn passes on: after the player, the first
    /// living enemy starts; after an enemy, the next living one starts; after the last, control
    /// goes back to the player.
    /// </summary>
    void geriDonus()  //başlangıç noktasına geri dönüş
    {
        if (gameObject.tag != "Player")  //eğer karakterimizin tagı playerdan farklıysa
        {
            // 0.35 snap against a 0.11 step, for the same overshoot reason as in the approach.
            if (Vector3.Distance(transform.position, baslangicNoktasi) < 0.35f)  //eğer bulunduğumuz pozisyon ile gideceği pozisyonun arasındaki uzaklık 0.35'den az ise
            {
                geriDonusDurum = false;  //geriDönüş durumunu false yap
                anim.SetBool("walk", false);  //walk animasyonunu false yaparak karakteri sabitleriz
                transform.rotation = Quaternion.Euler(baslangicRot);  //karakterimizi başlangıç rotasyonuna döndür
                transform.position = baslangicNoktasi;  //bulunduğumuz pozisyonu gideceğimiz pozisyona eşitle
                dusmanIndex += 1;  //düşmanIndex'imize 1 ekle
                // dusmanIndex was just moved past this enemy. If it is past the end of the list,
                // every enemy has acted and the else branch gives the turn back.
                if (hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler.Count > dusmanIndex)  //eğer ürettiğimiz obje uzunluğu dusmanIndex'imizden büyük ise
                {
                    // The loop counter is not used as an index. It only limits the steps while
                    // dusmanIndex walks forward over dead enemies, whose buttons and stat panels
                    // are hidden on the way.
                    for (int i = 0; i < hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler.Count; i++)
                    {
                        if (hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler[dusmanIndex] != null)
                        {
                            StartCoroutine(bekletici(dusmanIndex));
                            return;
                        }
                        else
                        {
                            hedef.GetComponent<savasScript>().dusmanSecimButonlari[dusmanIndex].SetActive(false);
                            hedef.GetComponent<savasScript>().dusmanOzellikGostericileri[dusmanIndex].SetActive(false);
                            // All remaining enemies are dead, so the index goes back to -1 and the
                            // player's panel reopens. The panel reopens only if the player still
                            // has health.
                            if (dusmanIndex == hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler.Count - 1)
                            {
                                if (hedef.GetComponent<savasScript>().can > 0)
                                {
                                    hedef.GetComponent<savasScript>().skillKisim.SetActive(true);
                                }
                                hedef.GetComponent<savasScript>().seciliYetenekBelirle(false,
                                    false, false, false, false, false);
                                dusmanIndex = -1;
                                break;
                            }
                            else
                            {
                                dusmanIndex += 1;
                            }

                        }
                    }
                }
                else
                {
                    if (hedef != null)
                    {
                        if (hedef.GetComponent<savasScript>().can > 0)
                        {
                            hedef.GetComponent<savasScript>().skillKisim.SetActive(true);
                        }
                        hedef.GetComponent<savasScript>().seciliYetenekBelirle(false,
                        false, false, false, false, false);

                    }
                }

            }
            else  //eğer bulunduğumuz pozisyon ile gideceği pozisyonun arasındaki uzaklık 0.35'dan fazlaysa
            {
                anim.SetBool("walk", true);  //walk animasyonunu true yaparak karakteri yürütür
                // Turns to a fixed 200° yaw to face back toward the start point while walking. The
                // player uses 20°; both values assume the scene layout.
                transform.rotation = Quaternion.Euler(new Vector3(0, 200, 0));  //bulunduğumuz pozisyonu gideceğimiz rotasyona eşitle
                transform.position = Vector3.MoveTowards(transform.position, baslangicNoktasi, 0.11f);  //karakteri gideceği pozisyona 0.11f hızda gittir
            }

        }
        else  //eğer tagi playerse
        {

            if (Vector3.Distance(transform.position, baslangicNoktasi) < 0.35f) //eğer bulunduğumuz pozisyon ile gideceği pozisyonun arasındaki uzaklık 0.35'den az ise
            {
                geriDonusDurum = false;  //geriDönüş durumunu false yap
                transform.position = baslangicNoktasi;  //bulunduğumuz pozisyonu gideceğimiz pozisyona eşitle
                anim.SetBool("walk", false);  //walk animasyonunu false yaparak karakteri sabitleriz
                transform.rotation = Quaternion.Euler(baslangicRot);  //karakterimizi başlangıç rotasyonuna döndür
                // After the player's attack, the scan for the first living enemy starts at index
                // 0.
                dusmanIndex = 0;  //düşmanIndex'imizi 0'a eşitle
                for (int i = 0; i < hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler.Count; i++)  //uretilen objelerin uzunluğu kadar dön
                {
                    if (hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler[dusmanIndex] != null)  //eğer  objeyi öldürmediysek
                    {
                        // The next attacker starts through a 0.75 s delay, not at once, so the two
                        // walks do not overlap.
                        StartCoroutine(bekletici(dusmanIndex));  //işlemleri StartCorotine niteliğindeki bekletici methodu ile aktif etme
                        return;
                    }
                    else  //öldüyse
                    {
                        dusmanSecimButonlari[dusmanIndex].SetActive(false);  //düşman seçimi butonlarını bir birlerini takip edecek şekilde kapat
                        dusmanOzellikGostericileri[dusmanIndex].SetActive(false);  //düşmanın özelliğe gösterici kısımlarını bir birlerini takip edecek şekilde kapat
                                                                                   //son obje olup olmadığını buluyoruz
                        if (dusmanIndex == hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler.Count - 1)  //eğer son objedeysek
                        {
                            // If no enemy is left alive, the turn does not pass. The win check in
                            // Update ends the battle.
                            seciliYetenekBelirle(false, false, false, false, false, false);  //direkt falslarda gönder
                            dusmanIndex = -1;  //dusmanIndex'imizi -1'e eşitle
                            break;  //for dan çık
                        }
                        else  //değilse
                        {
                            dusmanIndex += 1;  //dusmanIndex'imizi 1 artır
                        }

                    }
                }
            }
            else  //eğer bulunduğumuz pozisyon ile gideceği pozisyonun arasındaki uzaklık 0.35'dan fazlaysa
            {
                anim.SetBool("walk", true);  //walk animasyonunu true yaparak karakteri yürütür
                transform.rotation = Quaternion.Euler(new Vector3(0, 20, 0));  //bulunduğumuz pozisyonu gideceğimiz rotasyona eşitle
                transform.position = Vector3.MoveTowards(transform.position, baslangicNoktasi, 0.11f);  //karakteri gideceği pozisyona 0.11f hızda gittir
            }
        }

    }

    /// <summary>
    /// Checks the enemy again after the wait, because it may have been destroyed within the 0.75 s.
    /// </summary>
    IEnumerator bekletici(int index)  //sıraları bekletmeye yarıyor
    {
        yield return new WaitForSeconds(0.75f);
        if (hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler[index] != null)
        {
            hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler[index].
                GetComponent<savasScript>().savasDurum = true;
        }
    }

    void saldiriBelirle()  //hangi saldirının çalışacağını belirlememizi işlemini gerçekleştiren metodumuz
    {
        switch (secilenSaldiriIndex)  //eğer secilenSaldiriIndex
        {
            case 1:  //skill1 animasyonunu tetikle
                anim.SetTrigger("skill1");
                break;

            case 2:  //skill2 animasyonunu tetikle
                anim.SetTrigger("skill2");
                break;

            case 3:  //skill3 animasyonunu tetikle
                anim.SetTrigger("skill3");
                break;

            case 4:  //skill4 animasyonunu tetikle
                anim.SetTrigger("skill4");
                break;

            case 5:  //skill5 animasyonunu tetikle
                anim.SetTrigger("skill5");
                break;
        } //eğer skilindex 1-5 dışında biri ise o zaman hiç bir animasyonu tetikleme
    }

    /// <summary>
    /// For enemies, katlayici scales the damage. For the player it is forced to 1, the skill's mana
    /// change is applied and clamped to 0..100, and the attack gets yuzde percent added.
    /// </summary>
    public void saldiriYap(int katlayici)  //saldırı ile ilgilenen methodumuz
    {
        int defansDusman = hedef.GetComponent<savasScript>().defans;
        int blokMiktari;  //burada savununun ne kadar hasarı engelleyeceğini bulacağız.
        if (gameObject.tag != "Player") //eğer tagimiz playerdan farklıysa
        {
            if (saldiri > defansDusman)  //eğer saldirimiz savunmadan yüksekse
            {
                // Integer division. With defence 9, 9/3=3>1 gives a block of 9/2=4. With defence
                // 5, 5/3=1 is not >1, so the block is 1. Against a stronger attack, low defences
                // therefore block only 1.
                blokMiktari = defansDusman / 3 > 1 ? defansDusman / 2 : 1;  //defans/3 1'den büyükse defans/2 yapıyoruz, böyle değilse 1 olarak ayarlıyoruz.
                saldiriYapKisaltma(katlayici, blokMiktari, saldiri);  //saldıri yapma kısmını kısaltmak için ortak methodu kullanıyoruz
            }
            else  //değilse
            {
                // When the attack does not exceed defence, the block is half the defence, never
                // below 1. With defence 7 that is 3.
                blokMiktari = (defansDusman / 2) > 1 ? defansDusman / 2 : 1;  //savunman 2'den büyükse defans/2 yapıyoruz bu daigerlerini yüksek tutmamızı sağlıyor, böyle değilse 1 olarak ayarlıyoruz.
                saldiriYapKisaltma(katlayici, blokMiktari, saldiri);  //saldıri yapma kısmını kısaltmak için ortak methodu kullanıyoruz
            }
        }
        else  //öyleyse
        {
            katlayici = 1;  //katlayıcımızı 1 ile ayarlıyoruz
            // Mana is applied at the moment the hit lands, not when the skill is selected. A
            // negative value is a cost, and the clamp keeps mana within 0..manaMax.
            int manaAc = PlayerPrefs.GetInt("yetenek" + secilenSaldiriIndex.ToString() + "Mana");  //seçtiğimiz yeteneğin index'ine göre yeteneğin mana bilgisini elde ettik.
            mana += manaAc;  //biz manayı yeteneğin mana bilgisiyle beraber arttırıyoruz.
            if (mana < 0)
            {
                mana = 0;
            }
            else if (mana > manaMax)
            {
                mana = manaMax;
            }
            if (saldiri > defansDusman)
            {
                blokMiktari = defansDusman / 3 > 1 ? defansDusman / 2 : 1;  //defans/3 1'den büyükse defans/2 yapıyoruz, böyle değilse 1 olarak ayarlıyoruz.
                // Integer math: saldiri 15 with yuzde 30 gives 15 + 450/100 = 15 + 4 = 19. The
                // fraction is dropped.
                int yeniSaldiri = saldiri + saldiri * yuzde / 100;  //yüzde kadar artırılmış saldırı değerini hesaplıyoruz
                saldiriYapKisaltma(katlayici, blokMiktari, yeniSaldiri);
            }
            else
            {
                blokMiktari = (defansDusman / 2) > 1 ? defansDusman / 2 : 1;  //savunman 2'den büyükse defans/2 yapıyoruz bu daigerlerini yüksek tutmamızı sağlıyor, böyle değilse 1 olarak ayarlıyoruz.
                int yeniSaldiri = saldiri + saldiri * yuzde / 100;  //yüzde kadar artırılmış saldırı değerini hesaplıyoruz
                saldiriYapKisaltma(katlayici, blokMiktari, yeniSaldiri);
            }
        }
    }

    /// <summary>
    /// Every hit does at least 1 × katlayici. With attack 19 and block 4 the damage is 15; with a
    /// block of 20 it is 1.
    /// </summary>
    void saldiriYapKisaltma(int katlayici, int blok, int yeniSaldiri)
    {
        int verilenHasar = 0;  //verilen hasarı 0'a eşitle
        if (blok >= yeniSaldiri)  //eğer blok miktarımız saldırı miktarından büyük veya eşitse
        {
            verilenHasar = 1;  //verilen hasarımızı 1'e eşitle
        }
        else
        {
            verilenHasar = yeniSaldiri - blok;  //eğer değilse verilen hasarımızı blok miktarımız çıkarılmış; saldırı miktarımıza eşitle
        }
        hedef.GetComponent<savasScript>().can -= (verilenHasar * katlayici);  //hedef.objemizin () can özelliğine verilen hasarımızın katlayıcımızla çarpılmış bedeli kadar azalt ve eşitle
        // The damage text and its animation are on this instance, so each side shows the damage it
        // deals.
        hasartmp.text = (verilenHasar * katlayici).ToString();  //hasar metninimizi (hasarMetnimizin yazılmış pozisyonu) verilen hasarımız * katlayıcımız'a eşitle
        hasartmp.gameObject.GetComponent<Animator>().SetTrigger("saldir");  //hasarıs animatörünü "saldir" isimli animasyonu tetikle
    }
    public void saldiriBitir()
    {
        savasDurum = false;  //savasDurum değişkenimizi false yap
        geriDonusDurum = true;  //geri dönüşDurum değişkenimizi true yap
    }

    /// <summary>
    /// The skill is only selected, and the enemy-selection step shown, if its mana cost is
    /// affordable: mana + cost &gt;= 0. Gaining skills, with a cost of 0 or more, are always
    /// allowed. saldiri2 to saldiri5 follow the same rule with their own index.
    /// </summary>
    public void saldiri1()
    {
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();  //seçilen yeteneğin sesi
        secilenSaldiriIndex = 1;  //seçilen yeteneğin ilk indexi
        // An unset PlayerPrefs key reads as 0, which counts as a free, gaining skill.
        int manaDurum = PlayerPrefs.GetInt("yetenek" + secilenSaldiriIndex.ToString() + "Mana");  //PlayerPrefse yeteneğin getirilmesi ve mana cinsine atanması
        if (manaDurum >= 0)  //eğer manaDurum 0 ' a eşit veya büyükse
        {
            seciliYetenekBelirle(true, false, false, false, false, true);  //methodu aktif etme ve değerleri yerine yerleştirme
        }
        else  //değilse
        {
            if (mana + manaDurum >= 0)  //manadurum 0 'dan küçükse mana ile yeteneği toplama
            {
                seciliYetenekBelirle(true, false, false, false, false, true);
            }
        }
    }

    public void saldiri2()
    {
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();  //seçilen yeteneğin sesi
        secilenSaldiriIndex = 2;  //seçilen yeteneğin 2. indexi
        int manaDurum = PlayerPrefs.GetInt("yetenek" + secilenSaldiriIndex.ToString() + "Mana");  //PlayerPrefse yeteneğin getirilmesi ve mana cinsine atanması
        if (manaDurum >= 0)  //eğer manaDurum 0 ' a eşit veya büyükse
        {
            seciliYetenekBelirle(false, true, false, false, false, true);  //methodu aktif etme ve değerleri yerine yerleştirme
        }
        else  //değilse
        {
            if (mana + manaDurum >= 0)  //manadurum 0 'dan küçükse mana ile yeteneği toplama
            {
                seciliYetenekBelirle(false, true, false, false, false, true);
            }

        }
    }

    public void saldiri3()
    {
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();  //seçilen yeteneğin sesi
        secilenSaldiriIndex = 3;  //seçilen yeteneğin 3. indexi
        int manaDurum = PlayerPrefs.GetInt("yetenek" + secilenSaldiriIndex.ToString() + "Mana");  //PlayerPrefse yeteneğin getirilmesi ve mana cinsine atanması
        if (manaDurum >= 0)  //eğer manaDurum 0 ' a eşit veya büyükse
        {
            seciliYetenekBelirle(false, false, true, false, false, true);  //methodu aktif etme ve değerleri yerine yerleştirme
        }
        else  //değilse
        {
            if (mana + manaDurum >= 0)  //manadurum 0 'dan küçükse mana ile yeteneği toplama
            {
                seciliYetenekBelirle(false, false, true, false, false, true);
            }
        }
    }

    public void saldiri4()
    {
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();  //seçilen yeteneğin sesi
        secilenSaldiriIndex = 4;  //seçilen yeteneğin 4. indexi
        int manaDurum = PlayerPrefs.GetInt("yetenek" + secilenSaldiriIndex.ToString() + "Mana");  //PlayerPrefse yeteneğin getirilmesi ve mana cinsine atanması
        if (manaDurum >= 0)  //eğer manaDurum 0 ' a eşit veya büyükse
        {
            seciliYetenekBelirle(false, false, false, true, false, true);  //methodu aktif etme ve değerleri yerine yerleştirme
        }
        else  //değilse
        {
            if (mana + manaDurum >= 0)  //manadurum 0 'dan küçükse mana ile yeteneği toplama
            {
                seciliYetenekBelirle(false, false, false, true, false, true);
            }
        }
    }

    public void saldiri5()
    {
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();  //seçilen yeteneğin sesi
        secilenSaldiriIndex = 5;  //seçilen yeteneğin 5. indexi
        int manaDurum = PlayerPrefs.GetInt("yetenek" + secilenSaldiriIndex.ToString() + "Mana");  //PlayerPrefse yeteneğin getirilmesi ve mana cinsine atanması
        if (manaDurum >= 0)  //eğer manaDurum 0 ' a eşit veya büyükse
        {
            seciliYetenekBelirle(false, false, false, false, true, true);  //methodu aktif etme ve değerleri yerine yerleştirme
        }
        else  //değilse
        {
            if (mana + manaDurum >= 0)  //manadurum 0 'dan küçükse mana ile yeteneği toplama
            {
                seciliYetenekBelirle(false, false, false, false, true, true);
            }
        }
    }

    /// <summary>
    /// Runs every frame through ozellikAta, so button interactability always follows the current
    /// mana. Key i+1 is checked against the same rule in Update.
    /// </summary>
    void yetenekKontrol()  //yetenekKontrol methodumuz
    {
        for (int i = 0; i < yetenekler.Length; i++)  //yeteneklerimizin uzunluğu kadar dön
        {
            int manaDurum = PlayerPrefs.GetInt("yetenek" + (i + 1).ToString() + "Mana");  //PlayerPrefs yeteneğin getirilmesi ve mana cinsine atanması
            if (mana + manaDurum >= 0)  //eğer mana + manaDurum 0 ' a eşit veya büyükse
            {
                yetenekler[i].GetComponent<Button>().interactable = true;  //etkileşimli şekilde göster
            }
            else  //değilse
            {
                yetenekler[i].GetComponent<Button>().interactable = false;  //etkileşimsiz şekilde göster
            }
        }
    }

    /// <summary>
    /// Sets the target and starts the walk; damage happens later on arrival. yuzde is read here, so
    /// it belongs to the skill selected at this moment.
    /// </summary>
    public void dusmanSec(int secilenIndex)  //hangi düşmanın seçildiğini kontrol etmek için
    {
        hedef = hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler[secilenIndex];  //seçtiğimiz düşmanı hedef olarak ata
        savasDurum = true;  //savaşa düşmanını true yap
        skillKisim.SetActive(false);  //skillKisim'ı kapat
        saldiriGostergeKisim.SetActive(false);  //gösterge kısmı kapat
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();  //tıklama sesi çal
        yuzde = PlayerPrefs.GetInt("yetenek" + secilenSaldiriIndex.ToString() + "SaldiriYuzde");  //yüzde cinsine yetenklerin saldiriyuzde durumlarını getir
    }

    /// <summary>
    /// Exactly one highlight image is meant to be on. The last flag shows the enemy-picking panel
    /// and hides the enemy stats display, one always the opposite of the other.
    /// </summary>
    public void seciliYetenekBelirle(bool bir, bool iki, bool uc, bool dort, bool bes, bool gosterge)  //hangi yeteneğin seçildiğini gösteren methodumuz
    {
        saldiriGostergeKisim.SetActive(gosterge);  //gösterge kısmını gösterge'ye cevaplamak
        dusmanOzellikGosterge.SetActive(!gosterge);  //düşman özellik gösterge oldukça ters cevap ver
        yetenek1SeciliImg.SetActive(bir);  //1. yeteneğimizin seçilip seçilmediği kontrol etmek
        yetenek2SeciliImg.SetActive(iki);  //2. yeteneğimizin seçilip seçilmediği kontrol etmek
        yetenek3SeciliImg.SetActive(uc);  //3. yeteneğimizin seçilip seçilmediği kontrol etmek
        yetenek4SeciliImg.SetActive(dort);  //4. yeteneğimizin seçilip seçilmediği kontrol etmek
        yetenek5SeciliImg.SetActive(bes);  //5. yeteneğimizin seçilip seçilmediği kontrol etmek
    }

    public void dusmanUzerineGelince(int index)  //düşmanı görmek için üzerine gelince çalışan methodumuz
    {
        // Stats only show for a living enemy, and not while the player is choosing a target.
        if (hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler[index] != null && !saldiriGostergeKisim.activeSelf)  //eğer düşmandan üretilmiş bir obje  varsa(yani eğer düşman yaşıyorsa) ve saldırı gösterge kısmı açık değilse
        {
            //sırasıyla açılmasını istediğimiz objeleri açıyoruz...
            dusmanOzellikKisim.SetActive(true);  //düşman özellik kısmını aç
            dusmanResim.sprite = hedefUstObje.GetComponent<dusmanScript>().resimler[index];
            int dusmanSaldiri = hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler[index].GetComponent<savasScript>().saldiri;  //objemizin saldiri atamasını yaptık
            int dusmanDefans = hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler[index].GetComponent<savasScript>().defans;  //objemizin defans atamasını yaptık
            float dusmanCan = hedefUstObje.GetComponent<dusmanScript>().uretilenObjeler[index].GetComponent<savasScript>().can;  //objemizin can atamasını yaptık
            // Sprite indexes 2, 0 and 1 refer to the TextMeshPro sprite asset on this text, for
            // attack, defence and health in that order.
            dusmanOzelliktmp.text = "<sprite index=2>" + dusmanSaldiri.ToString() + "\n<sprite index=0>" + dusmanDefans.ToString() + "\n<sprite index=1>" + dusmanCan.ToString();  //sıra bazlı olarak objelerin  özelliklerini göstermek için atama.
        }
    }

    public void dusmanUzerindenGidince()  //düşmanlara fareyi götürdükten sonra yapılan işlemi durdurmak için
    {
        dusmanOzellikKisim.SetActive(false);  //düşman özellik kısmını kapat
    }

    public void yetenekUzerineGelince(int index)  //üzerine gelinen yeteneğin çalışması için
    {
        // The skill's percentage bonus is shown in the tooltip.
        int manaDurum = PlayerPrefs.GetInt("yetenek" + (index + 1).ToString() + "Mana");  //PlayerPrefse yeteneğin getirilmesi ve mana cinsine atanması
        int saldiriYuzde = PlayerPrefs.GetInt("yetenek" + (index + 1).ToString() + "SaldiriYuzde");  //PlayerPrefs yeteneğin getirilmesi ve saldiriYuzde cinsine atanmasını getiriyoruz.
        if (manaDurum >= 0)  //eğer manaDurum 0 veya 0' dan büyükse
        {
            yetenekler[index].transform.GetChild(0).GetComponent<TextMeshProUGUI>().
                text = "Saldırı <color=green>+%" + saldiriYuzde.ToString() + " </color>hasar verir." +
                "<color=green>" + manaDurum.ToString() + "</color> mana kazandırır.";  //mana kazandırma bilgisini görüntüle
        }
        else  //değilse
        {
            yetenekler[index].transform.GetChild(0).GetComponent<TextMeshProUGUI>().
                text = "Saldırı <color=green>+%" + saldiriYuzde.ToString() + " </color>hasar verir." +
                "<color=red>" + manaDurum.ToString() + "</color> mana kaybettirir.";  //mana kaybettirme bilgisini görüntüle
        }

    }

    public void yetenekUzerindenGidince(int index)  //yetenekleri fareyi götürdükten sonra yapılan işlemi durdurmak için
    {
        yetenekler[index].transform.GetChild(0).GetComponent<TextMeshProUGUI>().
                text = null;  //tuttuğu bilgileri temizle
    }

    /// <summary>
    /// Leaving the battle counts as a loss through dusmanScript, then the music switches back to
    /// the main track.
    /// </summary>
    public void savastanCik()  //savastan çıkmak için
    {
        kaybetmeDurumIslem();  //kaybetme durumu işlemini çalıştır
        player.SetActive(true); //playerı aktif et
        player.GetComponent<hareket>().sesScriptObjesi.aksiyonSes.Stop();
        player.GetComponent<hareket>().sesScriptObjesi.anaSes.Play();

        geriDonusDurum = false;  //geriDönüş durumunu false yap
    }
}
