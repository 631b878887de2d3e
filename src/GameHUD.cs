using UnityEngine;

public class GameHUD : MonoBehaviour
{
    public GUISkin skin;

    private float native_width = 1680;
    private float native_height = 1050;
    public bool hudActive = true;

    void Start()
    {
        skin = (GUISkin)Instantiate(Resources.Load("Dialog/DialogHUDSkin"));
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
        // Shows the held weapon's name, or nothing when none is held.
        GUI.Label(new Rect(40, 80, frame, frameOffset), PlayerInventory.Instance.HasWeapon()?PlayerInventory.Instance.GetCurrentWeapon().name:"");

        // Hint appears from 10 unspent stat points up.
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<Stats>().openStatPoints >= 10)
            GUI.Label(new Rect(40, 130, frame, frameOffset), "Press > C < to level up!");
	}
}
