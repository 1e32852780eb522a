/*
 * Part of the WLangage runtime stand-in (see LiaisonInstance.cs): the base of every runtime
 * object, holding its members by name, and the lookup of the runtime classes the stand-in
 * implements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace WLangage.Runtime.Classes
{
	/// <summary>
	/// Marks a static method of a runtime class with the numeric id the wrappers call it by.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MethodIdAttribute : Attribute
	{
		public MethodIdAttribute(ulong id) { Id = id; }
		public ulong Id { get; }
	}

	public class RuntimeObject
	{
		public string ClassName { get; internal set; }
		public Dictionary<string, object> Members { get; } = new Dictionary<string, object>();
		internal LiaisonInstance Liaison { get; set; }

		internal static Type FindClass(string className)
		{
			return typeof(RuntimeObject).Assembly.GetType(typeof(RuntimeObject).Namespace + "." + className);
		}

		internal static MethodInfo FindStatic(ulong id)
		{
			return typeof(RuntimeObject).Assembly.GetTypes()
				.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
				.FirstOrDefault(m => m.GetCustomAttribute<MethodIdAttribute>()?.Id == id);
		}
	}
}
