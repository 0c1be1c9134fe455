using elbeRo;

namespace Caravan
{
	/// <summary>
	/// The player playing on this machine, once a profile is loaded.
	/// </summary>
	public class LocalPlayer : Singleton<LocalPlayer>
	{
		public bool IsInitialized { get; private set; }

		public PlayerRecord Record { get; private set; }

		public void Initialize(PlayerRecord record)
		{
			this.Record = record;
			this.IsInitialized = true;
			EventSystem.Instance.Raise(new PlayerInitializedEvent());
		}

		public void Shutdown()
		{
			this.IsInitialized = false;
			this.Record = null;
			EventSystem.Instance.Raise(new PlayerShutdownEvent());
		}
	}
}
