using UnityEngine;

/// <summary>
/// Orbit camera: keeps the starting offset from the Player-tagged object and rotates it around the
/// vertical axis.
/// </summary>
public class kameraScript : MonoBehaviour
{
    private GameObject player;
    public Vector3 fark;//farkı playerla arasındaki mesafeyi alıyoruz
    Quaternion rot; //sol sag rotasyonu
    private Camera kamera;//kendisi
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // The offset is taken once, so the distance and height from the player set in the scene
        // stay fixed.
        fark = transform.position - player.transform.position; //bastaki fark
        // Runs before kamera is set, which is fine because hareketEtti only uses transform and
        // player.
        hareketEtti();
        kamera = Camera.main;
    }
    private void Update()
    {
        if (Input.GetMouseButton(1))//sağ tık basılıysa kamera hareket eder
        {
            float x = Input.GetAxis("Mouse X");//mouse hareketi
            // Only yaw changes with the mouse. Pitch and roll keep their scene values.
            transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + x, transform.eulerAngles.z);
            hareketEtti();//kamera pozisyonunu guncelliyor
        }

        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {// clamp ile sınırlandirdim cunku sürekli artamasını uzaklasmasını istemiyorum
            // Scrolling forward narrows the field of view, which zooms in. It is always kept
            // between 20 and 40 degrees.
            kamera.fieldOfView = Mathf.Clamp(kamera.fieldOfView - (Input.GetAxis("Mouse ScrollWheel") * 5), 20f, 40f);

        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            kamera.fieldOfView = Mathf.Clamp(kamera.fieldOfView - (Input.GetAxis("Mouse ScrollWheel") * 5), 20f, 40f);

        }
    }
    public void hareketEtti()
    {
        // Only the yaw is used, so the offset turns around the player without tilting.
        rot = Quaternion.Euler(0, transform.eulerAngles.y, 0); //karakterin takip edilecek pozisyonu ayarlamak icin

        transform.position = player.transform.position + rot * fark;//player.transform.position + rot * fark ile kamera player ile ayni hareketi yaparak takip ediyor
    }

}
