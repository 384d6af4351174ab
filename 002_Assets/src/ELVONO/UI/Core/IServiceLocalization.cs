/*
 * Abstract lookup of localized text by id, with a settable current language.
 */
namespace ELVONO.UI.Core
{
	public abstract class IServiceLocalization
	{
        public abstract string Language {get;set;}
		
		public abstract string GetText (string id);
		public abstract string this[string id] { get; }
	}
}
