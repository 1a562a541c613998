/*
 * A touch button that loads levelToLoad when a touch ends on its GUITexture. Start places and
 * sizes it near the top-right corner according to the device type. SetAcceptInput switches input
 * for both this script and its HighlightButton.
 */
using UnityEngine;

[System.Serializable]
public class BackButton : MonoBehaviour

{
    public string levelToLoad;
    public bool acceptInput = true;
    public Settings settings;
    private HighlightButton highlight;
    private bool alwaysTrue = true;

    public void Start()
    {
        highlight = (HighlightButton)gameObject.GetComponent(typeof(HighlightButton));
        acceptInput = true;
        highlight.acceptInput = true;
        // This is the smaller of 17% of the width and 15.5% of the height. At 1920x1080 that is
        // min(326.4, 167.4) = 167.4.
        float minimum = Mathf.Min(Screen.width * .17f, Screen.height * 0.155f);
        if(Locks.device == Device.AndroidTablet)
            GetComponent<GUITexture>().pixelInset = new Rect(Screen.width - minimum*.8f, Screen.height-minimum*1.2f, Screen.height*0.1f, Screen.height*0.1f);
        else if(Locks.device == Device.AndroidPhone)
        {
            // On phones the button is a square with side 14% of the screen height, inset from the
            // corner by small fractions of minimum.
            float k = Screen.height * 0.14f;
            GetComponent<GUITexture>().pixelInset = new Rect(Screen.width-(k+minimum*.1f ), Screen.height-(k+minimum * 0.61f), k, k);
        }
        else
            GetComponent<GUITexture>().pixelInset = new Rect(Screen.width-minimum, Screen.height-minimum*1.4f,Screen.height*0.14f,Screen.height*0.14f);
    }

    public void SetAcceptInput(bool accept)
    {
        acceptInput = accept;
        if (highlight)
            highlight.acceptInput = accept;
    }
    
    public void Update()
    {
        if (!acceptInput)
            return;
        foreach (Touch touch in Input.touches)
        {
            // Each touch that ended on the button this frame issues a LoadLevel call.
            if (touch.phase == TouchPhase.Ended && GetComponent<GUITexture>().HitTest(touch.position))
                    Application.LoadLevel(levelToLoad);
        }
    }
    public void Main(){}
}
