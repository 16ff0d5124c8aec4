/*
 * Text field built on the platform touch-screen keyboard. OnInputClick opens the keyboard with the
 * current text, and Update polls it until done, then copies the result into Text. Setting Text
 * re-runs the length check, which swaps the valid and invalid backgrounds and raises OnValidate.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using TMPro;

public class tk2dInputField : MonoBehaviour {

	public delegate void OnValidateEventHandler(tk2dInputField sender);
	public event OnValidateEventHandler OnValidate;

	public enum ValidationType{
		Standard, RemoveInvalidCharacters
	}

	[SerializeField]
	private tk2dBaseSprite bgValidSprite;
	[SerializeField]
	private tk2dBaseSprite bgInvalidSprite;
	[SerializeField]
	private TextMeshPro nameText;
	[SerializeField]
	private TextMeshPro placeholderText;
	[SerializeField]
	private int minLength;
	[SerializeField]
	private UnityEngine.UI.InputField.LineType lineType;
	[SerializeField]
	private UnityEngine.UI.InputField.InputType inputType;
	[SerializeField]
	private TouchScreenKeyboardType keyboardType;
	[SerializeField]
	private UnityEngine.UI.InputField.CharacterValidation characterValidation;
	[SerializeField]
	private ValidationType validationType;

	private TouchScreenKeyboard keyboard;

	private bool _isValid;

	public string Text{
		get{
			return nameText.text;
		}
		set{
			nameText.text = value;
			// Valid means at least minLength characters, so with minLength 0 any text, even empty,
			// is valid.
			isValid = (Text.Length >= minLength);
		}
	}

	public bool isValid{
		get{
			return _isValid;
		}
		private set{
			_isValid = value;
			bgValidSprite.gameObject.SetActive (value);
			bgInvalidSprite.gameObject.SetActive (!value);
			// OnValidate fires on every assignment, even when validity is unchanged.
			if (OnValidate != null) {
				OnValidate (this);
			}
		}
	}

	void Awake()
	{
		// Starts out showing the valid background, without raising OnValidate and before any text
		// is checked.
		bgValidSprite.gameObject.SetActive (true);
		bgInvalidSprite.gameObject.SetActive (false);
	}

	void Update()
	{
		if (keyboard != null)
        {
			
			if (keyboard.done)
			{
				// Only Alphanumeric filters: \W removes every character that is not a letter,
				// digit or underscore, so "a b-c_1" becomes "abc_1"; every other validation copies
				// the text unchanged.
				if (validationType == ValidationType.RemoveInvalidCharacters) {
					switch (characterValidation) {
					case UnityEngine.UI.InputField.CharacterValidation.Integer:
						Text = keyboard.text;
						break;
					case UnityEngine.UI.InputField.CharacterValidation.Decimal:
						Text = keyboard.text;
						break;
					case UnityEngine.UI.InputField.CharacterValidation.Alphanumeric:
						Text = Regex.Replace (keyboard.text, @"\W", string.Empty);
						break;
					case UnityEngine.UI.InputField.CharacterValidation.Name:
						Text = keyboard.text;
						break;
					case UnityEngine.UI.InputField.CharacterValidation.EmailAddress:
						Text = keyboard.text;
						break;
					default:
						Text = keyboard.text;
						break;
					}
				} else {
					Text = keyboard.text;
				}

				if (placeholderText != null) {
					placeholderText.gameObject.SetActive (Text.Length == 0);
				}

				// Clearing the keyboard means a finished entry is copied only once.
				keyboard = null;
			}
            
        }
	}

	void OnInputClick()
	{
		keyboard = TouchScreenKeyboard.Open(Text, keyboardType, inputType == UnityEngine.UI.InputField.InputType.AutoCorrect, lineType != UnityEngine.UI.InputField.LineType.SingleLine, inputType == UnityEngine.UI.InputField.InputType.Password, false, placeholderText != null ? placeholderText.text :string.Empty);
	}

}
