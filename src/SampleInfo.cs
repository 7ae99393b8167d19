using UnityEngine;

// Sample Info will inform individual samples of resources, helpful links and in program navigative options
public class SampleInfo : MonoBehaviour
{
	/// <summary>
	/// Immediate-mode GUI: the whole layout is rebuilt on every OnGUI call, so Begin and End must
	/// stay paired within one pass.
	/// </summary>
	void OnGUI() {
		GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		GUILayout.BeginHorizontal();
		GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
		// Button returns true only on the frame it is clicked, so the URL opens once per click.
		if(GUILayout.Button("http://itween.pixelplacement.com")){
			Application.OpenURL("http://itween.pixelplacement.com");
		}	
		GUILayout.EndHorizontal();
	}
}
