/*
 * Scales this object once at start; x stays fixed, while y is multiplied by the screen's
 * width-to-height ratio.
 */
using UnityEngine;

public class GUIAspectRatioScale : MonoBehaviour {

	public Vector2 scaleOnRatio1 = new Vector2(0.1f,0.1f);
	
	private Transform myTrans;
	
	private float widthHeightRatio;
	
	void Start () {
		myTrans = this.transform;
		
		SetScale();
	}
	
	private void SetScale()
	{
		widthHeightRatio = (float)Screen.width/Screen.height;
		// Example: on a 480x320 screen the ratio is 1.5, so a y of 0.1 becomes 0.15.
		myTrans.localScale = new Vector3(scaleOnRatio1.x, widthHeightRatio*scaleOnRatio1.y, 1);
	}
}
