using UnityEngine;


[System.Serializable]
public class HighlightButton : MonoBehaviour {
	
	
	/// <summary>
	/// Applied both while a finger rests on the button and, if enabled, after a release on it.
	/// </summary>
	public Color selectedColor = new Color(0.75f, 0.8f, 0.88f, 0.76f);
	
	public bool stayHighlightedAfterSelection = true;
	
	//	written for the Help button on level select, where if you put your face on it
	//  the ad comes on and you see nothing - that made people press it over and over
	//	so this makes sense
	public bool stayHighlightedOnlyOnUp = false;
	
	private Color origColor;
	
	public bool selected = false;
	
	private bool alwaysTrue = true;
	
	public bool acceptInput = true;
	
	public virtual  void  Start (){
		origColor = gameObject.GetComponent < GUITexture > ().color;
		
		acceptInput = true;
		
		}
	
	/// <summary>
	/// Clears the sticky highlight so the button returns to its normal color the next time it is
	/// shown.
	/// </summary>
	public virtual  void  OnDisable (){
		selected = false;
	}
	
	 public virtual  void  Update (){
		
		if(!acceptInput)
			{
			
			//set it back to normal if it just got turned off (can't assume anything has stopped touch
			if(!selected) gameObject.GetComponent < GUITexture >().color = origColor;
			
			return;
			}
		
		
		
		
		
		bool touchedByFinger = false;
		
		
	
		foreach (Touch touch in Input.touches) {

			// Only held or moving touches highlight the button; a touch in its Began frame does
			// not yet.
			if(touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
				{
				if( ((GUITexture)GetComponent(typeof(GUITexture))).HitTest(touch.position) )
					{
					gameObject.GetComponent < GUITexture >().color = selectedColor;
					touchedByFinger = true;
					
					}
				
				}
			} 
		
		
		//unless we just applied a color above, set it back to normal
		if(! touchedByFinger)
			{
			if(!selected) gameObject.GetComponent < GUITexture >().color = origColor;
			}
		
		
		// A release over the button sets selected, which keeps the highlight until something else
		// resets the color.
		if(stayHighlightedAfterSelection)
			{
			
			//after it's been selected once, stay highlighted until something changes the color (like the mollify timer)
			//any touch up will count
			foreach (Touch touch in Input.touches) {
				if(touch.phase == TouchPhase.Ended && GetComponent<GUITexture>().HitTest(touch.position)) 
					{
					gameObject.GetComponent < GUITexture >().color = selectedColor;
					selected = true;
					}
			}
			}
		
		
		}

}
