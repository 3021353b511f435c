using UnityEngine;

public class rece : MonoBehaviour {

    public Texture2D ImgBG;
    public Rect sizes;
    

    // Use this for initialization
    void Start () {

    }
	
    
	
	// Update is called once per frame
	void Update ()
	{

        // Rect is rebuilt each frame so it follows screen size changes.
        sizes = new Rect(Utils.getX(Screen.width / 2), Utils.getY(Screen.height/2), Utils.getX(ImgBG.width * Screen.width * 0.5f), Utils.getY(ImgBG.height * Screen.height * 0.5f));
 
	}

    void OnGUI()
    {
        // Drawn in OnGUI, using the rect computed in Update.
        GUI.DrawTexture(sizes, ImgBG);
       
    }
}
