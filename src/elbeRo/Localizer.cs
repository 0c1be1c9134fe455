using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

namespace elbeRo
{
	/// <summary>
	/// Looks up the texts of the current language in the localization table (Localization.csv in
	/// the data folder: a KEY column, then one column per language). It starts with the first
	/// language.
	/// </summary>
	public class Localizer : AutoCreatedMonoBehaviourSingleton<Localizer>
	{
		private readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

		private Dictionary<string, string> table = new Dictionary<string, string>();

		private string currentLanguage;

		public string CurrentLanguage
		{
			get { return this.currentLanguage; }
			set
			{
				if (value == this.currentLanguage || !this.tables.ContainsKey(value))
				{
					return;
				}

				this.currentLanguage = value;
				this.table = this.tables[value];

				foreach (var go in FindObjectsOfType<GameObject>())
				{
					if (!go.transform.parent)
					{
						go.BroadcastMessage("OnLocalize", this, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}

		protected override void Awake()
		{
			base.Awake();

			var lines = File.ReadAllLines(Path.Combine(Application.dataPath, "Localization.csv"));
			var languages = lines[0].Split(',');

			for (int column = 1; column < languages.Length; column++)
			{
				var languageTable = new Dictionary<string, string>();

				for (int row = 1; row < lines.Length; row++)
				{
					var cells = lines[row].Split(',');

					if (cells.Length > column)
					{
						languageTable[cells[0]] = cells[column];
					}
				}

				this.tables[languages[column]] = languageTable;
			}

			this.currentLanguage = languages[1];
			this.table = this.tables[this.currentLanguage];
		}

		public static string Get(string key)
		{
			return Instance.GetLocalizedString(key);
		}

		/// <summary>
		/// The text of the key in the current language, or the key itself when the table has none.
		/// </summary>
		public string GetLocalizedString(string key)
		{
			string value;
			return this.table.TryGetValue(key, out value) ? value : key;
		}
	}
}
