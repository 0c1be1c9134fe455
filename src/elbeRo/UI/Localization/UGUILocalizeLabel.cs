using System;

using elbeRo;

using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.UI.Localization
{
	[AddComponentMenu("ELBERO/UI/UIGUI/UGUI: LocalizeLabel")]
	public class UGUILocalizeLabel : CachedMonoBehaviour
	{
		[Serializable]
		public class UILocalizeLabelParameter
		{
			public string key;
			public string value;
		}

		/// <summary>
		/// Optional key if u want to set it in runtime (UI Translation System)
		/// </summary>
		[SerializeField, VerifyLocalizationAvailable, LocalizedString]
		private string key;

		/// <summary>
		/// Optional parameters if u want to exchange parameters in a string (use it like interpolated string where you set values)
		/// </summary>
		[SerializeField]
		private UILocalizeLabelParameter[] parameters;

		/// <summary>
		/// Returns the key/translation id (UI Translation System)
		/// </summary>
		public string Key { get { return key; } }

		/// <summary>
		/// Check if UILocalizeLabel got awaken
		/// </summary>
		private bool started;

		/// <summary>
		/// Stores the actual active language
		/// </summary>
		private string language;

		/// <summary>
		/// The <see cref="Text"/> this component is attached to.
		/// </summary>
		private Text text;

		/// <summary>
		/// The Text is looked up here once; Localize looks again if it is still missing.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			this.text = GetComponent<Text>();
		}

		void Start()
		{
			this.started = true;
			Localize();
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			// The first localization waits for Start; later re-enables translate again so a
			// language change made while disabled is picked up.
			if (this.started)
			{
				Localize();
			}
		}

		/// <summary>
		/// Force-localize the widget.
		/// </summary>
		public void Localize(Localizer localizer = null)
		{
			// If no localization key has been specified, use the label's text as the key.
			if (!this.text)
			{
				this.text = GetComponent<Text>();
			}

			// Only before the first localization does an empty key fall back to the label's
			// current text, so the text is not overwritten and then read back as a key.
			if (string.IsNullOrEmpty(this.language) && string.IsNullOrEmpty(this.key) && this.text)
			{
				this.key = this.text.text;
			}

			// An empty key gives an empty string. A given localizer is used; otherwise the static
			// lookup is used.
			string value = string.IsNullOrEmpty(this.key) ? string.Empty : localizer == null ? Localizer.Get(key) : localizer.GetLocalizedString(this.key);

			// Each parameter is replaced in turn, so a later parameter can replace text brought in
			// by an earlier one.
			for (int i = 0, imax = this.parameters.Length; i < imax; i++)
			{
				value = value.Substitute(this.parameters[i].key, this.parameters[i].value);
			}

			if (this.text)
			{
				var inputField = GetComponent<InputField>();

				// An InputField that draws through this Text gets the value itself, so its own
				// text does not overwrite the label.
				if (inputField != null && inputField.textComponent == this.text)
				{
					inputField.text = value;
				}
				else
				{
					this.text.text = value;
				}
			}

			this.language = localizer != null ? localizer.CurrentLanguage : AutoCreatedMonoBehaviourSingleton<Localizer>.Instance.CurrentLanguage;
		}

		private void OnLocalize(Localizer localizer)
		{
			// Only translates again when the language has really changed.
			if (!this.language.Equals(localizer.CurrentLanguage))
			{
				Localize(localizer);
			}
		}
	}
}
