/*
 * Stand-in for the WLangage host runtime that the wrappers of K2_HyperfileManager and ObdaRia call; the real
 * runtime and its WDL libraries are not available here. It carries the wrappers' call protocol:
 * PrepareAppel starts a call on the current thread, AddParam stages its arguments, the call runs
 * on a runtime object of the named class, by-ref arguments are written back for pGetParam and the
 * result is kept for pGetReturnedValue. The runtime classes are the classes of the namespace
 * WLangage.Runtime.Classes; a class the stand-in does not implement still keeps its members, but
 * calling one of its methods throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using WLangage.Runtime.Classes;

namespace WLangage.Runtime
{
	/// <summary>
	/// Builds the .NET wrapper of a runtime object handed back to .NET.
	/// </summary>
	public delegate object Factory(LiaisonInstance liaison);

	/// <summary>
	/// Marker of the wrapper constructors that allocate nothing; never instantiated.
	/// </summary>
	public sealed class InternalConstructor
	{
		private InternalConstructor() { }
	}

	/// <summary>
	/// Binds one .NET wrapper to one runtime object.
	/// </summary>
	public class LiaisonInstance
	{
		[ThreadStatic] private static List<object> _params;
		[ThreadStatic] private static object _returned;

		private static readonly object _sync = new object();
		private static int _lastContext;
		private static readonly Dictionary<string, Factory> _factories = new Dictionary<string, Factory>();
		private static readonly Dictionary<string, object> _staticMembers = new Dictionary<string, object>();
		private static readonly ConditionalWeakTable<object, LiaisonInstance> _wrappers = new ConditionalWeakTable<object, LiaisonInstance>();

		private readonly RuntimeObject _instance;
		private object _wrapper;

		private LiaisonInstance(RuntimeObject instance)
		{
			_instance = instance;
			instance.Liaison = this;
		}

		private static List<object> Params => _params ??= new List<object>();

		/// <summary>
		/// Loads a WDL: each load gets its own context id.
		/// </summary>
		public static int nInitWDL(string path, string wdlName, int a, int b)
		{
			lock (_sync) { return ++_lastContext; }
		}

		public static void DeclareFactory(int context, string className, Factory factory)
		{
			lock (_sync) { _factories[className] = factory; }
		}

		public static void PrepareAppel()
		{
			Params.Clear();
			_returned = null;
		}

		public static void AddParam(object value)
		{
			Params.Add(value);
		}

		public static object pGetParam(int index)
		{
			return ToWrapper(Params[index]);
		}

		/// <summary>
		/// The result of the last call, converted to the type the wrapper asks for.
		/// </summary>
		public static object pGetReturnedValue(Type expected)
		{
			var value = ToWrapper(_returned);
			if (value == null) { return expected.IsValueType ? Activator.CreateInstance(expected) : null; }
			if (expected.IsInstanceOfType(value) || !(value is IConvertible)) { return value; }
			return Convert.ChangeType(value, expected, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Creates a runtime object of the class, with the staged arguments as constructor
		/// arguments, and binds it to the wrapper.
		/// </summary>
		public static LiaisonInstance AlloueInstance(int context, string className, object wrapper)
		{
			var type = RuntimeObject.FindClass(className);
			var args = ToRuntime(Params);
			var ctor = type?.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == args.Length)
				?? type?.GetConstructor(Type.EmptyTypes);
			var instance = ctor == null ? new RuntimeObject()
				: (RuntimeObject)ctor.Invoke(ctor.GetParameters().Length == 0 ? null : args);
			instance.ClassName = className;
			WriteBack(args);
			var liaison = new LiaisonInstance(instance) { _wrapper = wrapper };
			lock (_sync) { _wrappers.AddOrUpdate(wrapper, liaison); }
			return liaison;
		}

		public void GetMembreInstance(string member)
		{
			lock (_instance) { _instance.Members.TryGetValue(member, out _returned); }
		}

		public void SetMembreInstance(string member)
		{
			lock (_instance) { _instance.Members[member] = ToRuntime(Params)[0]; }
		}

		public static void GetMembreStatique(int context, string className, string member)
		{
			lock (_sync) { _staticMembers.TryGetValue(className + "." + member, out _returned); }
		}

		public static void SetMembreStatique(int context, string className, string member)
		{
			lock (_sync) { _staticMembers[className + "." + member] = ToRuntime(Params)[0]; }
		}

		/// <summary>
		/// Runs the method of the runtime object's class that has this name and as many
		/// parameters as there are staged arguments.
		/// </summary>
		public void AppelMethodeInstance(string method, int hasReturn)
		{
			var args = ToRuntime(Params);
			var target = _instance.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length && m.DeclaringType != typeof(object))
				?? throw new NotSupportedException($"The runtime stand-in does not implement {_instance.ClassName}.{method} with {args.Length} argument(s).");
			Invoke(target, _instance, args);
		}

		/// <summary>
		/// Runs the static method that a runtime class marks with this id.
		/// </summary>
		public static void AppelMethodeStatique(int context, ulong methodId, uint flags, int hasReturn)
		{
			var args = ToRuntime(Params);
			var target = RuntimeObject.FindStatic(methodId)
				?? throw new NotSupportedException($"The runtime stand-in does not implement the static method {methodId}.");
			Invoke(target, null, args);
		}

		private static void Invoke(MethodInfo target, object instance, object[] args)
		{
			try { _returned = target.Invoke(instance, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
			WriteBack(args);
		}

		private static void WriteBack(object[] args)
		{
			for (int i = 0; i < args.Length; i++) { Params[i] = args[i]; }
		}

		/// <summary>
		/// Wrappers handed in by .NET stand for their runtime objects.
		/// </summary>
		private static object[] ToRuntime(List<object> values)
		{
			return values.Select(v => v != null && _wrappers.TryGetValue(v, out var liaison) ? liaison._instance : v).ToArray();
		}

		/// <summary>
		/// Runtime objects handed back to .NET come back as their wrappers, built by the declared
		/// factory the first time.
		/// </summary>
		private static object ToWrapper(object value)
		{
			if (!(value is RuntimeObject instance)) { return value; }
			lock (_sync)
			{
				if (instance.Liaison == null)
				{
					var liaison = new LiaisonInstance(instance);
					liaison._wrapper = _factories.TryGetValue(instance.ClassName, out var factory) ? factory(liaison) : instance;
					_wrappers.AddOrUpdate(liaison._wrapper, liaison);
				}
				return instance.Liaison._wrapper;
			}
		}
	}
}
