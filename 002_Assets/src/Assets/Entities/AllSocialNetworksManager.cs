using System.Collections.Generic;

namespace Assets.Entities
{
    /// <summary>
    /// Менеджер инициализации соц сетей.
    /// </summary>
    public class AllSocialNetworksManager
    {
        #region public properties
        /// <summary>
        /// Менеджер соц сети Facebook
        /// </summary>
        public FacebookManager FacebookManager { get; private set; }

        /// <summary>
        /// Менеджер соц сети Kongregate
        /// </summary>
        public KongregateManager KongregateManager { get; private set; }
        #endregion

        /// <summary>
        /// Инициализация менеджеров заданных соц сетей.
        /// </summary>
        /// <param name="socialsToInitialise">соц сети предназначенные для инициализации</param>
        public void Initialise(params UserIdType[] socialsToInitialise)
        {
            List<UserIdType> initialisedSocials = new List<UserIdType>();
            for (int i = 0; i < socialsToInitialise.Length; i++)
            {
                UserIdType key = socialsToInitialise[i];
                if (!initialisedSocials.Contains(key))
                {
                    switch (key)
                    {
                        case UserIdType.USER_FACEBOOK_ID:
                            FacebookManager.Initialise();
                            break;
                        case UserIdType.USER_KONGREGATE_ID:
                            KongregateManager.Initialise();
                            break;
                        default:
                            SystemInformationController.Debug("This type of social network does not exist! " + key);
                            break;
                    }
                }

                initialisedSocials.Add(key);
            }
        }

        #region constructor, destructor
        /// <summary>
        /// Конструктор, необходимо вызвать метод Initialise для дальнейшей инициализации.
        /// </summary>
        public AllSocialNetworksManager()
        {
            FacebookManager = new FacebookManager();
            KongregateManager = new KongregateManager();
        }
        #endregion
    }
}
