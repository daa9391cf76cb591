// Stand-in for the Xefier Threading asset: Async runs its work at once on the main thread.
using System;
using UnityEngine;

namespace Xefier.Threading.Asynchronous
{
	public static class Async
	{
		public static void Run(Action action)
		{
			action();
		}

		public static Async<GameObject> Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return new Async<GameObject> { Instance = UnityEngine.Object.Instantiate(original, position, rotation, parent) };
		}

		public static void Destroy(Async<GameObject> async)
		{
			UnityEngine.Object.Destroy(async.Instance);
		}
	}

	public class Async<T>
	{
		public T Instance;

		// The work is already done when the caller gets this object, so a handler runs as soon as it subscribes.
		public event Action<Async<T>> Ready
		{
			add { value(this); }
			remove { }
		}
	}
}
