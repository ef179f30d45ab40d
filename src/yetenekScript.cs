/*
 * Drives a skill-upgrade panel whose state lives in PlayerPrefs, under keys built from the skill
 * index plus one shared upgrade-point count. Each skill object not tagged Player refreshes itself
 * from PlayerPrefs when enabled and again every frame. The refresh runs in this order: degerAta
 * loads the level and points, yetenekSeviyeBelirle sets the max level and looks up the percent and
 * mana for that level, and yetenekBilgiBelirle writes the texts and saves the looked-up values.
 * The Player-tagged object acts as a coordinator that forwards level setup and button checks to
 * its yetenekler array. Upgrading and resetting write PlayerPrefs first and then call degerAta, so
 * the texts follow the saved state.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class yetenekScript : MonoBehaviour
{
    public TextMeshProUGUI seviyetmp, bilgitmp, ozelliktmp, yetenekPuanitmp;
    public int yetenekIndex, yetenekSeviye, yetenekMaxSeviye, saldiriPuani, manaPuani;
    /// <summary>
    /// Static, so every instance shares one count, and each degerAta call overwrites it from
    /// PlayerPrefs.
    /// </summary>
    public static int yetenekGelistirmePuani;
    public GameObject player;
    public Button btn;
    /// <summary>
    /// Read only on the Player-tagged object, where yetenekSeviyeBelirle indexes entries 0 through
    /// 4, so it needs at least five.
    /// </summary>
    public yetenekScript[] yetenekler;
    private void OnEnable()
    {
        // The Player-tagged coordinator skips both the refresh and the hover reset.
        if (gameObject.tag != "Player")
        {
            degerAta();
            // Starts in the non-hover state, with the level text shown and the info text hidden.
            uzerindenGidince();
        }
    }
    private void Update()
    {
        // Re-reading PlayerPrefs every frame keeps each panel in step with changes made by other
        // instances, such as the shared point count after an upgrade or reset.
        if (gameObject.tag != "Player")
            degerAta();
    }
    void degerAta()
    {
        // GetInt without a default reads an unsaved level as 0. That matches no case in
        // yetenekBilgiDegerleri, so the info texts and saldiriPuani keep their earlier values.
        yetenekSeviye = PlayerPrefs.GetInt("yetenek" + yetenekIndex.ToString() + "Seviye");
        yetenekSeviyeBelirle();
        yetenekGelistirmePuani = PlayerPrefs.GetInt("yetenekGelistirmePuani");
        yetenekPuanitmp.text = yetenekGelistirmePuani.ToString();
        // Runs last so the button state uses the level and max just loaded.
        kontrol();
    }
    /// <summary>
    /// Hover handlers swap the two texts, so the info text replaces the level text while the
    /// pointer is over the skill.
    /// </summary>
    public void uzerineGelince()
    {
        seviyetmp.gameObject.SetActive(false);
        bilgitmp.gameObject.SetActive(true);
    }
    public void uzerindenGidince()
    {
        seviyetmp.gameObject.SetActive(true);
        bilgitmp.gameObject.SetActive(false);
    }
    public void yetenekSeviyeBelirle()
    {
        if (gameObject.tag == "Player")
        {
            yetenekler[0].yetenekSeviyeBelirle();
            yetenekler[1].yetenekSeviyeBelirle();
            yetenekler[2].yetenekSeviyeBelirle();
            yetenekler[3].yetenekSeviyeBelirle();
            yetenekler[4].yetenekSeviyeBelirle();
        }
        else
        {
            // An index outside 1 to 5 leaves yetenekMaxSeviye at its current value.
            switch (yetenekIndex)
            {
                case 1: yetenekMaxSeviye = 9; break;
                case 2: yetenekMaxSeviye = 7; break;
                case 3: yetenekMaxSeviye = 7; break;
                case 4: yetenekMaxSeviye = 8; break;
                case 5: yetenekMaxSeviye = 8; break;
            }
            yetenekBilgiDegerleri();
        }
    }
    void yetenekBilgiDegerleri()
    {
        // Each branch maps a level to an attack percent and a mana value. For skill 2 at level 6
        // the mana is 0, which yetenekBilgiBelirle shows in its green branch.
        if (yetenekIndex == 1)
        {
            switch (yetenekSeviye)
            {
                case 1: yetenekBilgiBelirle(80, 10); break;
                case 2: yetenekBilgiBelirle(85, 10); break;
                case 3: yetenekBilgiBelirle(95, 10); break;
                case 4: yetenekBilgiBelirle(110, 10); break;
                case 5: yetenekBilgiBelirle(125, 15); break;
                case 6: yetenekBilgiBelirle(135, 15); break;
                case 7: yetenekBilgiBelirle(175, 20); break;
                case 8: yetenekBilgiBelirle(200, 25); break;
                case 9: yetenekBilgiBelirle(210, 30); break;
            }
        }
        else if (yetenekIndex == 2)
        {
            switch (yetenekSeviye)
            {
                case 1: yetenekBilgiBelirle(100, -20); break;
                case 2: yetenekBilgiBelirle(120, -20); break;
                case 3: yetenekBilgiBelirle(135, -15); break;
                case 4: yetenekBilgiBelirle(150, -15); break;
                case 5: yetenekBilgiBelirle(185, -10); break;
                case 6: yetenekBilgiBelirle(210, 0); break;
                case 7: yetenekBilgiBelirle(245, 5); break;
            }
        }
        else if (yetenekIndex == 3)
        {
            switch (yetenekSeviye)
            {
                case 1: yetenekBilgiBelirle(125, -30); break;
                case 2: yetenekBilgiBelirle(145, -30); break;
                case 3: yetenekBilgiBelirle(160, -25); break;
                case 4: yetenekBilgiBelirle(180, -20); break;
                case 5: yetenekBilgiBelirle(210, -15); break;
                case 6: yetenekBilgiBelirle(245, -10); break;
                case 7: yetenekBilgiBelirle(275, -10); break;
            }
        }
        else if (yetenekIndex == 4)
        {
            switch (yetenekSeviye)
            {
                case 1: yetenekBilgiBelirle(145, -40); break;
                case 2: yetenekBilgiBelirle(165, -35); break;
                case 3: yetenekBilgiBelirle(185, -30); break;
                case 4: yetenekBilgiBelirle(200, -30); break;
                case 5: yetenekBilgiBelirle(225, -25); break;
                case 6: yetenekBilgiBelirle(250, -20); break;
                case 7: yetenekBilgiBelirle(300, -20); break;
                case 8: yetenekBilgiBelirle(345, -15); break;
            }
        }
        else if (yetenekIndex == 5)
        {
            switch (yetenekSeviye)
            {
                case 1: yetenekBilgiBelirle(200, -70); break;
                case 2: yetenekBilgiBelirle(225, -60); break;
                case 3: yetenekBilgiBelirle(250, -55); break;
                case 4: yetenekBilgiBelirle(275, -45); break;
                case 5: yetenekBilgiBelirle(300, -35); break;
                case 6: yetenekBilgiBelirle(345, -30); break;
                case 7: yetenekBilgiBelirle(375, -30); break;
                case 8: yetenekBilgiBelirle(400, -30); break;
            }
        }
    }
    void yetenekBilgiBelirle(int yuzde, int mana)
    {
        // Zero or positive mana takes the green wording and negative mana the red one. The minus
        // sign comes from the number itself.
        if (mana >= 0)
            bilgitmp.text = "Saldırı <color=green>+%" + yuzde + " </color>hasar verir." +
                "<color=green>" + mana + "</color> mana kazandırır.";
        else
            bilgitmp.text = "Saldırı <color=green>+%" + yuzde + " </color>hasar verir." +
                "<color=red>" + mana + "</color> mana kaybettirir.";
        manaPuani = mana;
        // The base attack is read from the player's hareket component on each call, so the shown
        // total follows the current base.
        int saldiri = player.GetComponent<hareket>().saldiri;
        // Integer division truncates, so saldiri=30 and yuzde=85 give 30 + 2550/100 = 30 + 25 = 55.
        saldiriPuani = saldiri + ((saldiri * yuzde) / 100);
        ozelliktmp.text = "saldırı <color=red>" + saldiriPuani + "</color> Mana <color=blue>" + manaPuani + "</color>";
        seviyetmp.text = "Seviye " + yetenekSeviye + "/" + yetenekMaxSeviye;
        // The percent and mana are saved per skill index on every refresh, which Update runs each
        // frame.
        PlayerPrefs.SetInt("yetenek" + yetenekIndex + "Mana", mana);
        PlayerPrefs.SetInt("yetenek" + yetenekIndex + "SaldiriYuzde", yuzde);
    }
    public void yetenekYukselt()
    {
        // Nothing changes when there are no points or the skill is already at its max, but the
        // click sound at the end still plays.
        if (yetenekGelistirmePuani > 0)
        {
            if (yetenekSeviye < yetenekMaxSeviye)
            {
                yetenekSeviye += 1;
                PlayerPrefs.SetInt("yetenek" + yetenekIndex + "Seviye", yetenekSeviye);
                yetenekGelistirmePuani -= 1;
                PlayerPrefs.SetInt("yetenekGelistirmePuani", yetenekGelistirmePuani);
                // Reloads from PlayerPrefs so the level text, point text and button state match
                // what was just saved.
                degerAta();
            }
        }
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();
    }
    void kontrol()
    {
        // Skill objects have a button. An object without one acts as the coordinator and checks
        // every entry in yetenekler.
        if (btn != null)
        {
            // At the max level the upgrade button is disabled, so for skill 1 level 9 of 9 turns
            // it off.
            if (yetenekSeviye == yetenekMaxSeviye)
                btn.interactable = false;
            else
                btn.interactable = true;
        }
        else
        {
            foreach (yetenekScript item in yetenekler)
            {
                item.kontrol();
            }
        }
    }
    public void yetenekSifirla()
    {
        player.GetComponent<hareket>().sesScriptObjesi.tiklamaSes.Play();
        int y1, y2, y3, y4, y5, y;
        // Level 1 is the base level, so each skill refunds its level minus one. For levels
        // 3,1,1,2,1 that is 2+0+0+1+0 = 3 points. A level never saved counts as 1.
        y1 = PlayerPrefs.GetInt("yetenek1Seviye", 1) - 1;
        y2 = PlayerPrefs.GetInt("yetenek2Seviye", 1) - 1;
        y3 = PlayerPrefs.GetInt("yetenek3Seviye", 1) - 1;
        y4 = PlayerPrefs.GetInt("yetenek4Seviye", 1) - 1;
        y5 = PlayerPrefs.GetInt("yetenek5Seviye", 1) - 1;
        y = y1 + y2 + y3 + y4 + y5;
        PlayerPrefs.SetInt("yetenek1Seviye", 1);
        PlayerPrefs.SetInt("yetenek2Seviye", 1);
        PlayerPrefs.SetInt("yetenek3Seviye", 1);
        PlayerPrefs.SetInt("yetenek4Seviye", 1);
        PlayerPrefs.SetInt("yetenek5Seviye", 1);
        // Points already held are read back and the refund is added to them. With 2 points held
        // and a refund of 3, 5 are saved.
        yetenekGelistirmePuani = PlayerPrefs.GetInt("yetenekGelistirmePuani");
        PlayerPrefs.SetInt("yetenekGelistirmePuani", yetenekGelistirmePuani + y);
        // Only the first entry is refreshed directly here. The others pick up the reset levels on
        // their next Update.
        yetenekler[0].degerAta();
    }
}
