/*
 * Gives each subclass T one shared instance, built with new T() on the first read of Instance.
 */
namespace Assets.Entities
{
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
		private static T _instance;

		protected Singleton ()
		{
		}

		public static T Instance {
			get {
				if (_instance == null) {
					_instance = new T ();
				}
				return _instance;
			}
		}
	}
}
