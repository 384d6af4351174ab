/*
 * The chat's texts come from the game's own localization tables.
 */
namespace ELVONO.UI.Core
{
    public class LocalizationService : IServiceLocalization
    {
        /// <summary>
        /// Reads and writes the game's own current language, so a change here changes it for the
        /// game as well.
        /// </summary>
        public override string Language
        {
            get { return Localization.language; }
            set { Localization.language = value; }
        }

        public override string GetText(string id)
        {
            return Localization.Get(id, true);
        }

        /// <summary>
        /// Same text as GetText for the id.
        /// </summary>
        public override string this[string id]
        {
            get { return GetText(id); }
        }
    }
}
