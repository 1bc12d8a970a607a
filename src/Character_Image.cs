/*
 * Each frame while DataManager holds portrait bytes, this decodes them into a fresh texture, wraps
 * it in a centred sprite for this object's Image, destroying the previous frame's pair, and saves
 * the game data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class Character_Image : MonoBehaviour {

    private Sprite mysprite;

    void Update() {
        if (DataManager.instance.Character_Image != null)
        {
            if (mysprite != null)
            {
                Destroy(mysprite.texture);
                Destroy(mysprite);
            }
            Texture2D mytexture = new Texture2D(256, 256, TextureFormat.ARGB32, false);
            mytexture.LoadImage(DataManager.instance.Character_Image);
            mysprite = Sprite.Create(mytexture, new Rect(0, 0, mytexture.width, mytexture.height), new Vector2(0.5f, 0.5f));
            GetComponent<Image>().sprite = mysprite;
            SaveAndLoad.instance.Save();
        }
    }
}
