/*
 * Shows wave progress as the two numbers joined by "s", e.g. SetWave(3, 10) shows "3s10". Start
 * blanks the label.
 */
using UnityEngine;

public class WaveUI : MonoBehaviour {
	public UISpriteLabel label;
	private static readonly string format= "{0}s{1}";

	public void SetWave (int cur, int max) {
		label.SetText(string.Format( WaveUI.format , cur, max ) );
	}

	public void Start() {
		label.SetText (string.Empty);
	}
}
