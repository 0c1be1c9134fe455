/*
 * Stores per-UI-element settings as string-keyed values, grouped under an integer id hash in a
 * two-level dictionary marked for DataContract and Unity serialization. Set creates an element's
 * inner record on its first write. Each getter returns the caller's default when the element, the
 * key or the stored value is missing, and otherwise converts the stored object with Convert.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using UnityEngine;


namespace Caravan
{
	/// <summary>
	/// Used for tracking UI configurations, such as panels' open states.
	/// </summary>
	[Serializable]
	[DataContract]
	public class UIStateRecord
	{
		// -- Types --------------------------------------------------------------------

		/// <summary>
		/// Holds various info about a particular ui element.
		/// </summary>
		[Serializable]
		[DataContract]
		private class KeyValueRecord
		{
			/// <summary>
			/// Holds the same value as this record's key in the outer dictionary; Set assigns it
			/// when it creates the record.
			/// </summary>
			[SerializeField]
			[DataMember]
			public int idHash;

			/// <summary>
			/// Values are stored as object so one element can hold mixed types, and the typed
			/// getters convert them on read.
			/// </summary>
			[SerializeField]
			[DataMember]
			private Dictionary<string, object> keyValue = new Dictionary<string, object>();

			public void Set(string key, object value)
			{
				// The indexer overwrites an existing key instead of throwing, so the last write
				// wins.
				keyValue[key] = value;
			}

			public bool GetBool(string key, bool defaultValue = false)
			{
				object obj = GetObject(key, defaultValue);

				// A key that is present but holds null also ends here and returns the default.
				if (obj != null)
				{
					// Convert.ToBoolean accepts stored booleans, numbers (zero is false) and the
					// strings "true" and "false"; any other string throws FormatException.
					return Convert.ToBoolean(obj);
				}

				return defaultValue;
			}

			public int GetInt(string key, int defaultValue = 0)
			{
				object obj = GetObject(key, defaultValue);

				if (obj != null)
				{
					// Convert.ToInt32 rounds doubles to the nearest even integer, so a stored 2.5
					// reads as 2 and 3.5 reads as 4.
					return Convert.ToInt32(obj);
				}

				return defaultValue;
			}

			public float GetFloat(string key, float defaultValue = 0)
			{
				object obj = GetObject(key, defaultValue);

				if (obj != null)
				{
					// The value is converted to double and then narrowed to float, so stored
					// integers and doubles both read back.
					return (float)Convert.ToDouble(obj);
				}

				return defaultValue;
			}

			public string GetString(string key, string defaultValue = null)
			{
				object obj = GetObject(key, defaultValue);

				if (obj != null)
				{
					return Convert.ToString(obj);
				}

				return defaultValue;
			}

			public object GetObject(string key, object defaultValue = null)
			{
				object obj = null;

				// TryGetValue turns a missing key into the default instead of a
				// KeyNotFoundException.
				if (keyValue.TryGetValue(key, out obj))
				{
					return obj;
				}

				return defaultValue;
			}
		}


		// -- Privates -----------------------------------------------------------------

		[SerializeField]
		[DataMember]
		private Dictionary<int, KeyValueRecord> uiElements = new Dictionary<int, KeyValueRecord>();


		// -- Public -------------------------------------------------------------------

		private KeyValueRecord GetRecord(int idHash)
		{
			KeyValueRecord record = null;

			if (uiElements.TryGetValue(idHash, out record))
			{
				return record;
			}

			// Null means the element has never been written; every getter then returns its
			// default.
			return null;
		}


		public void Set(int idHash, string key, object value)
		{
			KeyValueRecord record = GetRecord(idHash);

			if (record == null)
			{
				// The first write for an id creates its record; Set(42, "open", true), for
				// example, adds record 42 holding "open".
				record = new KeyValueRecord();
				record.idHash = idHash;

				uiElements[idHash] = record;
			}

			record.Set(key, value);
		}

		/// <summary>
		/// The getters never create records, so reading does not add entries to what gets
		/// serialized.
		/// </summary>
		public bool GetBool(int idHash, string key, bool defaultValue = false)
		{
			KeyValueRecord record = GetRecord(idHash);

			if (record != null)
			{
				return record.GetBool(key, defaultValue);
			}

			return defaultValue;
		}

		public int GetInt(int idHash, string key, int defaultValue = 0)
		{
			KeyValueRecord record = GetRecord(idHash);

			if (record != null)
			{
				return record.GetInt(key, defaultValue);
			}

			return defaultValue;
		}


		public float GetFloat(int idHash, string key, float defaultValue = 0)
		{
			KeyValueRecord record = GetRecord(idHash);

			if (record != null)
			{
				return record.GetFloat(key, defaultValue);
			}

			return defaultValue;
		}

		public string GetString(int idHash, string key, string defaultValue = null)
		{
			KeyValueRecord record = GetRecord(idHash);

			if (record != null)
			{
				return record.GetString(key, defaultValue);
			}

			return defaultValue;
		}

		public object GetObject(int idHash, string key, object defaultValue = null)
		{
			KeyValueRecord record = GetRecord(idHash);

			if (record != null)
			{
				return record.GetObject(key, defaultValue);
			}

			return defaultValue;
		}
	}
}
