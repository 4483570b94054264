/*
 * Plays the button click sound whenever any of the three control-scheme buttons calls its handler;
 * OnEnable does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarControlsSettings : MonoBehaviour
{
	public Image steerImg;
	public Image tiltImg;
	public Image buttonsImg;

	public Sprite steerHighlightedSprite;
	public Sprite tiltHighlightedSprite;
	public Sprite buttonsHighlightedSprite;

	public AudioSource buttonAudioSource;

	void OnEnable()
	{
	}

	public void SteeringControls()
	{
		// buttonAudioSource must be assigned in the Inspector before a button is pressed.
		buttonAudioSource.Play();
	}

	public void TiltControl()
	{
		buttonAudioSource.Play();
	}

	public void ButtonsControls()
	{
		buttonAudioSource.Play();
	}
}
