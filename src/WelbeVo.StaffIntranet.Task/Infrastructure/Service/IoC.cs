/*
 * Static holder for one IServiceResolver. Initialized reports whether one is set and Resolve
 * delegates to it, so InitializeWith must run before any Resolve, or Resolve throws
 * NullReferenceException.
 */
namespace WelbeVo.StaffIntranet.Task.Infrastructure.Service {
		public static class IoC  {
			private static IServiceResolver resolver = null;

			/// <summary>
			/// Replaces any earlier resolver. AbstractTask calls it only when none is set.
			/// </summary>
			public static void InitializeWith(IServiceResolver resolverToUse)  {
				resolver = resolverToUse;
			}

			public static bool Initialized  {
				get  {
					return resolver != null;
				}
			}

			public static T Resolve<T>()  {
				return resolver.Resolve<T>();
			}
		}
}
