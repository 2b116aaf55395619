/*
 * Sets a software-drawn custom cursor at start and hides it on mobile builds. The hot spot is
 * either the texture's center or a fixed offset.
 */
using UnityEngine;

public class uiMenuCursor : MonoBehaviour
{
    public Texture2D cursorTexture;
    public CursorMode cursorMode = CursorMode.Auto;
    public Vector2 hotSpotCustom = Vector2.zero;
    public bool autoCenterHotSpot = false;
    private Vector2 hotSpotAuto;
    public bool mobileBuild;

    void Start()
    {
        if (mobileBuild == true)
        {
            Cursor.visible = false;
        }
        Vector2 hotSpot;
        if (autoCenterHotSpot == true)
        {
            // For example, a 32×32 texture gives a hot spot of (16, 16).
            hotSpotAuto = new Vector2(cursorTexture.width * 0.5f, cursorTexture.height * 0.5f);
            hotSpot = hotSpotAuto;
        }
        else
        {
            hotSpot = hotSpotCustom;
        }
        Cursor.SetCursor(cursorTexture, hotSpot, CursorMode.ForceSoftware);
    }
}
