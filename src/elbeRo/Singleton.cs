namespace elbeRo
{
	/// <summary>
	/// A plain object of which there is one, made when it is first asked for.
	/// </summary>
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}

				return instance;
			}
		}
	}
}
