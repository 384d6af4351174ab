/*
 * Static access point that holds one default instance of each UI service, created by the field
 * initializers when the class is first used. Localization can be replaced through its setter,
 * while the router and transition registry have only getters, so callers always receive the same
 * instances for the life of the program.
 */
namespace ELVONO.UI.Core
{
	public static class Registry
	{
		// Instance of the registry classes.
		private static IServiceLocalization localizationInstance = new LocalizationService ();
        private static IUIRouter routerInstance = new UIRouter ();
		private static IUITransitionRegistry transitionRegistryInstance = new UITransitionRegistry ();

        /// <summary>
        /// Gets the localization.
        /// </summary>
        public static IServiceLocalization localization
        {
            get 
            {
                return localizationInstance;
            }
            // The new value is shared by every later caller of localization, and a null assignment
            // is stored and returned as is.
            set
            {
                localizationInstance = value;
            }
        }
        
		/// <summary>
		/// Gets the Transition Controller
		/// </summary>
		/// <value>The Transition Controller.</value>
		public static IUIRouter router
        {
			get 
            {
				return routerInstance;
			}
		}
        
        /// <summary>
		/// Gets the transition controller instance
		/// </summary>
		/// <value>The transition controller instance.</value>
		public static IUITransitionRegistry transitionRegistry
        {
			get 
            {
				return transitionRegistryInstance;
			}
		}
	}

}
