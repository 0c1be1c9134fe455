using System;
using System.IO;
using System.Text;
using Caravan.Utilities;
using UnityEngine;


namespace Caravan.Steamworks
{
	/// <summary>
	/// Wrapper for basic Steam functionality.
	/// </summary>
	[AddComponentMenu("Caravan/Steamworks.NET/SteamManager")]
	public sealed class SteamManager : MonoBehaviourSingleton<SteamManager>
	{
		// -- Privates -----------------------------------------------------------------

		/// <summary>
		/// Whether or not the steam client has been successfully initialized.
		/// </summary>
		private bool isInitialized = false;
		

		// -- Properties ---------------------------------------------------------------

		/// <summary>
		/// Returns whether or not the steam client has been initialized.
		/// </summary>
		public bool Initialized
		{
			get { return isInitialized; }
		}
			

		// -- Mono ---------------------------------------------------------------------

		protected override void OnAwake() 
		{
			base.OnAwake();
			// Deletion runs on awake, so it happens whenever the singleton starts up.
			DeleteSteamAppID();
		}	


		protected override void OnEnable()
		{
			base.OnEnable();
		}
		
		private void OnDisable()
		{

		}

		protected override void OnDestroy() 
		{
			base.OnDestroy();
		}

		
		// -- Privates -----------------------------------------------------------------

		/// <summary>
		/// Delete the "steam_appid.txt file, in case it still exists.
		/// This will be called on every client that runs the game executable.
		/// This file is a remnant from the development process.
		/// </summary>
		private void DeleteSteamAppID()
		{
			// Editor runs keep the file. Only a built executable deletes it.
			if (Application.isEditor) 
			{
				return;
			}

			if (File.Exists("steam_appid.txt")) 
			{
				// A failed delete is only logged here. The re-check below decides whether to quit.
				try
				{
					File.Delete("steam_appid.txt");
				} 
				catch (Exception e) 
				{
					Debug.Log(e.Message);
				}
				// The file is checked again rather than relying on the catch, so the game quits
				// whenever the file still exists after the attempt.
				if (File.Exists("steam_appid.txt")) 
				{
					Debug.LogError("Cannot delete steam_appid.txt. Quitting...");
					GameUtilities.QuitGame(true);
				}
			}
		}

		
		private static void SteamAPIDebugTextHook(int numberSeverity, StringBuilder debugText)
		{
			// Steam debug text is logged as a warning whatever its severity.
			Debug.LogWarning(debugText);
		}
	}
}
