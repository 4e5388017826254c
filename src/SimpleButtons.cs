/*
 * Opens an external page when a touch begins on the attached GUITexture, choosing the page by the
 * texture's tag.
 */
using UnityEngine;


public class SimpleButtons : MonoBehaviour {

	void Update () {
		if (Input.touches.Length > 0) {
			for (int i = 0; i < Input.touchCount; i++) {

				
				if (guiTexture != null) {
					if (guiTexture.HitTest(Input.GetTouch(i).position)) {
						
						if (Input.GetTouch(i).phase == TouchPhase.Began) {
							// The link opens as soon as the touch starts, with no texture swap and
							// no check that the texture is enabled.
							if(guiTexture.tag == "fbLike")
							{
								Application.OpenURL("https://social.example/gamepage");
							}

							if(guiTexture.tag == "rate")
							{
								Application.OpenURL("http://store.example/apps/details?id=com.example.game");
							}

						}
					}
				}
			}
		}
	}
}
