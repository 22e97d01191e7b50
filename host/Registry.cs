// Finds the scene and asset builders of this program: every static Register() method in Host.Scenes.
using System;
using System.Reflection;

namespace Host
{
	public static class Registry
	{
		static bool done;

		public static void RegisterAll()
		{
			if (done) return;
			done = true;
			Assets.Register();
			foreach (Type t in typeof(Registry).Assembly.GetTypes())
			{
				if (t.Namespace != "Host.Scenes") continue;
				MethodInfo m = t.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes);
				if (m != null) m.Invoke(null, null);
			}
		}
	}
}
