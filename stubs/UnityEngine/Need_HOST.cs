// Stand-in for Unity's object queries the host uses (Object.FindObjectsOfType, GameObject.GetComponents).
using System.Linq;

namespace UnityEngine
{
	public partial class Object
	{
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
			Engine.Comps().Where(c => !c.dead && (includeInactive || c.go.activeInHierarchy)).OfType<T>().ToArray();
	}

	public partial class GameObject
	{
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
	}
}
