using UnityEngine;

namespace Analytics
{
	public class MonoSingleton<T> : MonoBehaviour where T: MonoBehaviour
	{
		private static T s_Instance;

		// Is being destroyed
		private static bool s_IsDestroyed;

		public static T Instance
		{
			get
			{
				// Second check since the 'is being destroyed' can lag
				if (s_IsDestroyed)
					return null;

				// If we have no instance find it
				if (s_Instance == null)
				{
					s_Instance = FindObjectOfType(typeof(T)) as T;

					// If it is stull null create it
					if (s_Instance == null)
					{
						// Creates a persistent object when the scene has none, so the first access
						// always returns an instance.
						GameObject singletonObject = new GameObject(typeof(T).Name);
						DontDestroyOnLoad(singletonObject);

						// Once its loaded create a new script that links to it.
						s_Instance = singletonObject.AddComponent(typeof(T)) as T;
					}
				}

				return s_Instance;
			}
		}

		// When we destroy it null it out.
		protected virtual void OnDestroy()
		{
			// Destroys the component only; the GameObject it sits on stays.
			if (s_Instance)
				Destroy(s_Instance);

			s_Instance = null;
			s_IsDestroyed = true;
			Debug.Log("Destroying MonoSingleton");
		}
	}
}
