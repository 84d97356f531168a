using System;
using System.Collections.Generic;

namespace SoldeNix
{
	/// <summary>
	/// Finds the services that the game's start-up registers (the platform, the service manager, the scenes,
	/// the users), by the type they are asked for.
	/// </summary>
	public static class ServiceLocator
	{
		public enum ServiceInitializationStatus { NotStarted, Completed }

		static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

		public static ServiceInitializationStatus IsInitialized { get; set; }

		public static void RegisterService<T>(T service)
		{
			services[typeof(T)] = service;
		}

		public static bool TryGetService<T>(out T service)
		{
			if (services.TryGetValue(typeof(T), out object found))
			{
				service = (T)found;
				return true;
			}
			service = default(T);
			return false;
		}

		public static T GetService<T>()
		{
			if (!TryGetService(out T service)) throw new InvalidOperationException("No service registered for " + typeof(T).Name);
			return service;
		}
	}
}
