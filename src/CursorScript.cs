using UnityEngine;

public class CursorScript : MonoBehaviour {

    public Texture2D    texture;

    public int  cursorSizeX = 500;
    public int  cursorSizeY = 500;

    //Called when the script starts
    void Start ()
    {
        Screen.showCursor = false;
    }

    //Called to draw to the screen
    void OnGUI ()
    {
        // Image is drawn 20 pixels up and left of the pointer, in GUI coordinates.
        if (texture != null)
            GUI.DrawTexture (new Rect (Event.current.mousePosition.x - 20, Event.current.mousePosition.y - 20, cursorSizeX, cursorSizeY), texture);
        
    }
}
