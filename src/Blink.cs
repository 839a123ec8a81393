/*
 * Fades a UI graphic's colour back and forth between startColor and endColor, one second each way,
 * until DisableBlink switches the component off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blink : MonoBehaviour {
	public MaskableGraphic maskableGraphic;
	[SerializeField]
	private Color startColor;
	[SerializeField]
	private Color endColor;

	private Color lerpedColor;

	// Update is called once per frame
	private void Update () {
		lerpedColor = Color.Lerp (startColor, endColor, Mathf.PingPong (Time.time, 1f));
		maskableGraphic.color = lerpedColor;

	}
	public void DisableBlink(){
		enabled = false;
	}
}
