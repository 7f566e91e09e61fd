// Stand-in for Unity's engine core (UnityEngine): the object model that the game's scripts build on.
// Not Unity itself: a plain, small replacement so the project's code can run under the host.
using System;

namespace UnityEngine
{
	public partial class Object { }
	public partial class Component : Object { }
	public partial class Behaviour : Component { }
	public partial class MonoBehaviour : Behaviour { }
	public partial class GameObject : Object { }
	public partial class Transform : Component { }
	public partial class RectTransform : Transform { }
	public partial class ScriptableObject : Object { }
}
