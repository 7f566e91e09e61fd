// Stand-in for Unity's script attributes (UnityEngine): inspector hints that change nothing here, except
// SerializeField (Instantiate copies the field) and RequireComponent (AddComponent adds the type first).
using System;

namespace UnityEngine
{
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	public class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}
