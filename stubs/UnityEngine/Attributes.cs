// Stand-in for Unity's component and inspector attributes.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type requiredType;

		public RequireComponent(Type requiredType)
		{
			this.requiredType = requiredType;
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class PropertyAttribute : Attribute
	{
	}

	public sealed class HeaderAttribute : PropertyAttribute
	{
		/// <summary>
		/// Header, Space and Tooltip keep no value here; Unity's keep theirs in public fields.
		/// </summary>
		public HeaderAttribute(string header)
		{
		}
	}

	public sealed class SpaceAttribute : PropertyAttribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	public sealed class TooltipAttribute : PropertyAttribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}
}
