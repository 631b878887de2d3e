/*
 * Draws the HUD on a 1680x1050 layout scaled to the screen. It shows the area name, the equipped
 * weapon's name and a level-up hint. Pressing C toggles a character window where open stat points
 * are spent.
 */
using UnityEngine;

public class GameHUD : MonoBehaviour
{
    public GUISkin skin;

    private float native_width = 1680;
    private float native_height = 1050;
    public bool hudActive = true;
    public bool showCharacter = false;

    void Start()
    {
        skin = (GUISkin)Instantiate(Resources.Load("Dialog/DialogHUDSkin"));
    }

    void Update()
    {
        // C opens and closes the character window.
        if (Input.GetKeyDown(KeyCode.C))
            showCharacter = !showCharacter;
    }

    void OnGUI()
    {
        if (!hudActive)
            return;

        GUI.skin = skin;
        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;

        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));

        float frame = 600;
        float frameOffset = 100;
        GUI.Label(new Rect(40, 30, frame, frameOffset), Player.Instance.gameArea);
        // With no weapon, an empty label is drawn.
        GUI.Label(new Rect(40, 80, frame, frameOffset), PlayerInventory.Instance.HasWeapon()?PlayerInventory.Instance.GetCurrentWeapon().name:"");

        // The threshold of 10 matches the cost of one stat raise in CharacterWindow.
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>().openStatPoints >= 10)
            GUI.Label(new Rect(40, 130, frame, frameOffset), "Press > C < to level up!");

        if (showCharacter)
            CharacterWindow(GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>());
	}

    /// <summary>
    /// Health, mana, the four stats and the open points; from 10 open points a button beside each
    /// stat raises it by one for 10 points.
    /// </summary>
    void CharacterWindow(Stats s)
    {
        GUI.Box(new Rect(1100, 150, 520, 520), "Character");
        GUI.Label(new Rect(1120, 190, 480, 50), "Health: " + s.health + " / " + s.maxHealth);
        GUI.Label(new Rect(1120, 240, 480, 50), "Mana: " + s.mana + " / " + s.maxMana);

        string[] names = { "Fire", "Earth", "Wind", "Constitution" };
        // values is copied before the buttons run, so a raised stat shows its new value from the
        // next OnGUI pass.
        int[] values = { s.fire, s.earth, s.wind, s.constitution };
        for (int i = 0; i < names.Length; i++)
        {
            GUI.Label(new Rect(1120, 290 + i * 60, 380, 50), names[i] + ": " + values[i]);
            // The && means the button is only drawn while 10 or more points remain; with 15
            // points, raising Fire leaves 5, and the later buttons drop out in this pass.
            if (s.openStatPoints >= 10 && GUI.Button(new Rect(1500, 290 + i * 60, 100, 50), "+ " + names[i]))
            {
                s.openStatPoints -= 10;
                if (i == 0) s.fire++;
                else if (i == 1) s.earth++;
                else if (i == 2) s.wind++;
                else s.constitution++;
            }
        }
        GUI.Label(new Rect(1120, 530, 480, 50), "Open stat points: " + s.openStatPoints);
    }
}
