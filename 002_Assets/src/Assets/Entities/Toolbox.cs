/*
 * The object the game starts from and the one every part reaches through Toolbox.Instance. It
 * makes the managers, has the bundles loaded (with the intro on the first launch), then loads a
 * farm: connects to the game server named in the settings file, waits for the login, asks for the
 * admin data and the player's data, builds the static scene and the objects of the farm, the
 * interface and the main panel, and hides the loader. Visiting a friend loads the friend's farm
 * the same way; going home loads the player's own again. It also holds what the game shares: the
 * loaded data, the NGUI atlases, the modes of play and the build's settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Assets.Arch.Mvc;
using Assets.Common.CameraScripts;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Single scene object reached through Instance. Awake reads the settings, Start creates the
    /// managers and starts the bundle loading, and LoadScene later drives each farm load. The mode
    /// flags below decide which farm's data that load asks for.
    /// </summary>
    public class Toolbox : MonoSingleton<Toolbox>
    {
        /// <summary>
        /// An inspector choice. The connection itself is opened with the host and port from the
        /// settings file, not with this value.
        /// </summary>
        public enum ServerIPType
        {
            GLOBAL_DEV_ADDONS,
            GLOBAL_DEVELOPMENT,
            GLOBAL_MASTER
        }

        public enum ActionType
        {
            None
        }

        /// <summary>
        /// Serializable so the inspector can fill BundlesNGUIAtlases, pairing a texture name with
        /// the atlas built on it.
        /// </summary>
        [Serializable]
        public class NGUIAtlasData
        {
            public string TextureName;
            public UIAtlas Atlas;
        }

        /// <summary>
        /// The client settings file: where the game server is, and the pages the settings dialog opens.
        /// </summary>
        public class ServerSettings
        {
            /// <summary>
            /// Passed with ServerPort to RPCDispatcher.Start by OpenConnection. The settings JSON
            /// must carry keys matching these field names, or the fields keep their defaults (null,
            /// 0).
            /// </summary>
            public string ServerHost;
            public int ServerPort;
            public string FAQUrl;
            public string SupportUrl;
            public string PrivacyPolicyUrl;
            public string TermsOfUseUrl;
            public string TwitterUrl;
            public string FacebookUrl;
            public string InstagramUrl;
            public string YoutubeUrl;
        }

        /// <summary>
        /// Loaded through Resources.Load, so the asset must be a TextAsset under a Resources folder
        /// with exactly this name.
        /// </summary>
        private const string _serverSettingsAssetName = "ServerSettings";
        private const string _staticDataAssetName = "StaticData";

        #region Inspector settings

        public ServerIPType ServerIP = ServerIPType.GLOBAL_DEVELOPMENT;
        public BuildMode BUILD = BuildMode.DEBUG;
        public SystemInternalPlatform Platform = SystemInternalPlatform.SYSTEM_ANDROID;
        /// <summary>
        /// GetFormatedBuildVersion joins this with InnerServerVersion. The defaults give "1.0.0
        /// (1)".
        /// </summary>
        public string VersionClientBuild = "1.0.0";
        public string InnerServerVersion = "1";
        /// <summary>
        /// Time budget in milliseconds for InstantiateSceneObjects. With 30, once building the
        /// objects of one DynamicData property brings the stopwatch to 30 ms or more, the coroutine
        /// waits a frame and restarts the count. The check runs only between properties, so one
        /// large property can take longer.
        /// </summary>
        public long LoadingTimeBetweenYields = 30;

        /// <summary>
        /// Returned by FindNGUIAtlas when no atlas in AllNGUIAtlases holds the sprite.
        /// </summary>
        public UIAtlas DefaultUIAtlas;
        public UIAtlas IntroAtlas;
        public List<NGUIAtlasData> BundlesNGUIAtlases = new List<NGUIAtlasData>();
        /// <summary>
        /// Searched in list order by FindNGUIAtlas. When two atlases have a sprite of the same
        /// name, the earlier one wins; null entries are skipped.
        /// </summary>
        public List<UIAtlas> AllNGUIAtlases = new List<UIAtlas>();

        #endregion

        #region Managers

        /// <summary>
        /// All managers are created in CreateManagers from Start, so they are still null while
        /// other objects run Awake.
        /// </summary>
        public MusicManager MusicManager { get; private set; }
        public LoadersManager LoadersManager { get; private set; }
        public LoadingProcessesManager LoadingProcessesManager { get; private set; }
        public RequirementsManager RequirementsManager { get; private set; }
        public AchievementManager AchievementManager { get; private set; }
        public ADsManager ADsManager { get; private set; }
        public FriendsManager FriendsManager { get; private set; }
        public IAPPaymentManager PaymentManager { get; private set; }
        public AllSocialNetworksManager AllSocialNetworksManager { get; private set; }
        public ChatManager ChatManager { get; private set; }
        public UserDataManager UserDataManager { get; private set; }
        public TutorialManager TutorialManager { get; private set; }
        public OSPSystem OSPSystem { get; private set; }
        public UserInterfacesManager UserInterfacesManager { get; private set; }
        public UserInterfacesManagerController UserInterfacesManagerController { get; private set; }

        #endregion

        #region Game data and scene

        /// <summary>
        /// Null until the server's answer sets it through this setter. LoadSceneCoroutine requests
        /// it only while null, so it is fetched once and kept across farm reloads.
        /// </summary>
        public AdminData AdminData { get; set; }
        /// <summary>
        /// Reset to null by every load, which then waits until the answer sets it again.
        /// </summary>
        public DynamicData DynamicData { get; set; }
        public PlayerObserverData PlayerObserverData { get; private set; }
        public StaticData StaticData { get; private set; }
        public Dictionary<int, List<KeyValuePair<AdminData.LevelUpElementType, int>>> LevelUpThingsToUpdate { get; set; }

        /// <summary>
        /// Destroyed and cleared by DestroyScene before each load.
        /// </summary>
        public SceneController SceneController { get; set; }
        public MainPanelController OverlayMainPanel { get; private set; }
        public CameraMovementController CameraMovementController { get; private set; }
        public UIRoot UIRoot { get; private set; }

        #endregion

        #region State

        /// <summary>
        /// Set to true from outside when the login succeeds. LoadSceneCoroutine polls it each
        /// frame, and CloseCurrentConnection clears it so the next load reconnects.
        /// </summary>
        public bool IsAutorisedOnServer { get; set; }
        /// <summary>
        /// False from the start of each load until its last step, so it is also false during friend
        /// visits while they load.
        /// </summary>
        public bool ContentIsLoaded { get; private set; }

        /// <summary>
        /// Normal is set in Awake. VisitFriend and GoHome swap normal and friend mode, and bot mode
        /// follows the visited friend's IsBot.
        /// </summary>
        public bool isNormalModeActive { get; private set; }
        public bool isFriendModeActive { get; private set; }
        public bool isBotFriendModeActive { get; private set; }
        public bool isTlenFarmModeActive { get; private set; }

        /// <summary>
        /// Raised from Update when Escape is pressed, which is also what Unity reports for the
        /// Android back button.
        /// </summary>
        public event Action BackButtonPressed;
        public event Action<bool> OnApplicationPaused;

        /// <summary>
        /// Stays null when the settings asset is missing; Awake then only writes a debug message.
        /// </summary>
        public ServerSettings Settings { get; private set; }

        /// <summary>
        /// The name given in the first launch's intro goes to the server after the first load.
        /// </summary>
        private bool _isIntroNicknameToSend;

        #endregion

        #region Start

        /// <summary>
        /// After base.Awake, any Toolbox that is not Instance stops here, so only the singleton
        /// finds the UIRoot and reads the settings.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            if (Instance != this)
            {
                return;
            }

            UIRoot = FindObjectOfType<UIRoot>();
            isNormalModeActive = true;

            var settingsAsset = Resources.Load<TextAsset>(_serverSettingsAssetName);
            if (settingsAsset != null)
            {
                // JSON keys absent from the file leave their fields at default values; a port
                // missing from the file stays 0.
                Settings = JsonConvert.DeserializeObject<ServerSettings>(settingsAsset.text);
            }
            else
            {
                SystemInformationController.Debug("Settings file " + _serverSettingsAssetName + " not found");
            }
        }

        private void Start()
        {
            _isIntroNicknameToSend = PlayerPrefsData.IsFirstLaunch;
            // Must run before MakeLoadBundles, because LoadingProcessesManager is created inside
            // CreateManagers.
            CreateManagers();
            LoadingProcessesManager.MakeLoadBundles();
        }

        private void CreateManagers()
        {
            MusicManager = new MusicManager();
            // Starts with no flags and ORs in a flag for each switched-off preference. With sound
            // off and music on, only MutedSound is passed to Init.
            var musicSettings = (MusicManager.InitalSettings)0;
            if (!PlayerPrefsData.IsSoundOn)
            {
                musicSettings |= MusicManager.InitalSettings.MutedSound;
            }
            if (!PlayerPrefsData.IsMusicOn)
            {
                musicSettings |= MusicManager.InitalSettings.MutedMusic;
            }
            MusicManager.Init(musicSettings);

            LoadersManager = new LoadersManager();
            LoadingProcessesManager = new LoadingProcessesManager();
            RequirementsManager = new RequirementsManager();
            AchievementManager = new AchievementManager();
            ADsManager = new ADsManager();
            FriendsManager = new FriendsManager();
            PaymentManager = new IAPPaymentManager();
            Assets.Extensions.GlobalNotification.Init();
            Assets.Extensions.LocalNotification.Init();
            AllSocialNetworksManager = new AllSocialNetworksManager();
            AllSocialNetworksManager.Initialise(UserIdType.USER_FACEBOOK_ID, UserIdType.USER_KONGREGATE_ID);
            ChatManager = new ChatManager();
            UserDataManager = new UserDataManager();
            TutorialManager = new TutorialManager();
            PlayerObserverData = new PlayerObserverData();
            OSPSystem = new OSPSystem();

            UserInterfacesManager = new UserInterfacesManager();
            // Created with no parent and instantiated at once, before any farm is loaded.
            UserInterfacesManagerController = new UserInterfacesManagerController(UserInterfacesManager, null);
            UserInterfacesManagerController.Instantiate();
        }

        private void Update()
        {
            // The null check keeps Escape from throwing when nothing is subscribed.
            if (Input.GetKeyDown(KeyCode.Escape) && BackButtonPressed != null)
            {
                BackButtonPressed();
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            if (OnApplicationPaused != null)
            {
                OnApplicationPaused(pauseStatus);
            }
        }

        #endregion

        #region Loading a farm

        /// <summary>
        /// Each call starts a new coroutine on this object. VisitFriend and GoHome call it after
        /// setting the mode flags that the coroutine reads.
        /// </summary>
        public void LoadScene(LoadersManager.LoaderType loaderType)
        {
            StartCoroutine(LoadSceneCoroutine(loaderType));
        }

        /// <summary>
        /// Moves the loader's progress through fixed steps: 0.2 once logged in, 0.4 with admin
        /// data, 0.6 once the farm data is calculated, 0.8 once the farm objects exist, and 1 at
        /// the end.
        /// </summary>
        private IEnumerator LoadSceneCoroutine(LoadersManager.LoaderType loaderType)
        {
            ContentIsLoaded = false;
            // The old farm is destroyed only after the loader has finished appearing.
            yield return StartCoroutine(LoadersManager.ShowLoader(loaderType));

            DestroyScene();

            // Opens the connection only when not logged in, then waits frame by frame with no time
            // limit until a login sets the flag.
            if (!IsAutorisedOnServer)
            {
                OpenConnection();
                while (!IsAutorisedOnServer)
                {
                    yield return null;
                }
            }
            LoadersManager.ChangeActiveLoaderProgress(0.2f);

            // Only the first load asks for admin data. Deploy and PreloadSpecialLists therefore
            // run once per session, while the data is kept.
            if (AdminData == null)
            {
                AdminData.GetDataServerQuery();
                while (AdminData == null)
                {
                    yield return null;
                }
                AdminData.Deploy();
                yield return StartCoroutine(AdminData.PreloadSpecialLists());
            }
            LoadersManager.ChangeActiveLoaderProgress(0.4f);

            // Cleared so the wait below ends on the new answer, not on the previous farm's data
            // that DestroyScene already destroyed.
            DynamicData = null;
            // A friend visit asks for the visited friend's data; otherwise the player's own data
            // is requested.
            if (isFriendModeActive)
            {
                DynamicData.GetPassiveUserDataServerQuery(PlayerObserverData.CurrentlyVisitingFriend);
            }
            else
            {
                DynamicData.GetActiveUsersDataServerQuery();
            }
            while (DynamicData == null)
            {
                yield return null;
            }
            DynamicData.Deploy();
            // The player's own data is deployed only on the home farm.
            if (isNormalModeActive)
            {
                yield return StartCoroutine(PlayerObserverData.Deploy());
            }
            // The static scene first: the zones' calculation looks up the scene's ZonesParent.
            StaticData = new StaticData();
            StaticData.LoadFromAsset(Resources.Load<TextAsset>(_staticDataAssetName));
            yield return StartCoroutine(DynamicData.Calculate());
            LoadersManager.ChangeActiveLoaderProgress(0.6f);

            // Camera.main is the camera tagged MainCamera. If it lacks the component, this stays
            // null and MoveCameraToStartPosition returns at once.
            CameraMovementController = Camera.main.GetComponent<CameraMovementController>();
            yield return StartCoroutine(InstantiateSceneObjects());
            // The character items' data is computed only after every farm object has its
            // controller.
            DynamicData.CharacterItems.CalculateItemsData();
            LoadersManager.ChangeActiveLoaderProgress(0.8f);

            OverlayMainPanel = new MainPanelItem().GetController();
            yield return StartCoroutine(OverlayMainPanel.InstantiateInterface());

            // On a friend's farm these home-only steps are skipped. On the home farm they run on
            // every load, including each return through GoHome.
            if (isNormalModeActive)
            {
                PlayerObserverData.AfterDeployingActions();
                if (_isIntroNicknameToSend)
                {
                    _isIntroNicknameToSend = false;
                    PlayerObserverData.PlayerData.ChangeNicknameServerQuery(PlayerData.TrimPlayerNickname(PlayerPrefsData.PlayerNickname));
                }
                FriendsManager.InitialiseFriendsData();
                FriendsManager.LinkEvents();
                ChatManager.TryToInit();
                PaymentManager.Init(FindCurrencyPacks());
            }

            ContentIsLoaded = true;
            LoadersManager.ChangeActiveLoaderProgress(1f);
            // The tutorial's current stage is executed only once the loader is hidden.
            LoadersManager.HideLoader(TutorialManager.ExecuteCurrentStage);
        }

        /// <summary>
        /// Builds the controller of every item of the farm that has one (beds, trees, buildings,
        /// decorations ...): each item knows its own controller.
        /// </summary>
        private IEnumerator InstantiateSceneObjects()
        {
            var timeObserver = System.Diagnostics.Stopwatch.StartNew();
            // Visits every public instance property of DynamicData through reflection.
            // GetProperties returns them in no guaranteed order, so objects must not depend on the
            // order in which they are built.
            foreach (var property in typeof(DynamicData).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var value = property.GetValue(DynamicData, null);
                // Empty properties and the player's data produce no scene objects.
                if (value == null || value is PlayerData)
                {
                    continue;
                }
                // The server's mailbox, decoration and storage answers go to the player's own (PlayerObserverData).
                if (value is MailboxItem && isNormalModeActive)
                {
                    value = PlayerObserverData.MailboxItem;
                }
                if (value is DecorationItems && isNormalModeActive)
                {
                    value = PlayerObserverData.DecorationItems;
                }
                if (value is ResourceStorageItems && isNormalModeActive)
                {
                    value = PlayerObserverData.ResourceStorageItems;
                }

                // A value with a Rows property that is an IDictionary is treated as a collection,
                // and each of its values is built. A TotemItems value is one example: each
                // TotemItem in it is passed on. Any other value is built as a single object.
                var rowsProperty = value.GetType().GetProperty("Rows");
                var rows = rowsProperty != null ? rowsProperty.GetValue(value, null) as IDictionary : null;
                if (rows != null)
                {
                    // The values are copied first, so a controller that changes the dictionary
                    // while it is built cannot break the enumeration.
                    foreach (var item in new ArrayList(rows.Values))
                    {
                        InstantiateItemController(item);
                    }
                }
                else
                {
                    InstantiateItemController(value);
                }

                // Yields only after a whole property is finished, then restarts the stopwatch.
                if (timeObserver.ElapsedMilliseconds >= LoadingTimeBetweenYields)
                {
                    yield return null;
                    timeObserver.Reset();
                    timeObserver.Start();
                }
            }
        }

        /// <summary>
        /// Looks for a public parameterless GetController whose return type is Controller or
        /// derives from it. Objects without one are skipped silently, and a GetController that
        /// returns null builds nothing.
        /// </summary>
        private static void InstantiateItemController(object item)
        {
            var getController = item.GetType().GetMethod("GetController", System.Type.EmptyTypes);
            if (getController != null && typeof(Controller).IsAssignableFrom(getController.ReturnType))
            {
                // One object that can't be built must not keep the rest of the farm from loading.
                try
                {
                    var controller = getController.Invoke(item, null) as Controller;
                    if (controller != null)
                    {
                        controller.Instantiate();
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>
        /// Lists the admin currency packs first, then two entries per offer (new and old cost).
        /// Three currency types and two offers give 7 entries; duplicates are kept.
        /// </summary>
        private List<PackId_Proto> FindCurrencyPacks()
        {
            var packs = new List<PackId_Proto>();
            if (AdminData.BuyCurrencyTypes != null)
            {
                foreach (var currency in AdminData.BuyCurrencyTypes.Rows.Values)
                {
                    packs.Add(currency.CostPackId);
                }
            }
            // The offers are bought as store products too; their old price is shown from the store.
            foreach (var offer in PlayerObserverData.BuyCurrencyOffers.Rows)
            {
                packs.Add(offer.NewCost);
                packs.Add(offer.OldCost);
            }
            return packs;
        }

        /// <summary>
        /// Runs in this order: close every interface, the main panel, the scene, then the farm
        /// data. On the first load only CloseAll runs, because the panel, scene and data are still
        /// null.
        /// </summary>
        private void DestroyScene()
        {
            if (UserInterfacesManager != null)
            {
                UserInterfacesManager.CloseAll();
            }
            if (OverlayMainPanel != null)
            {
                // The panel's controller destroys its resizable part; the panel's own object goes here.
                var mainPanelObject = OverlayMainPanel.View != null ? OverlayMainPanel.View.gameObject : null;
                OverlayMainPanel.Destroy();
                OverlayMainPanel = null;
                if (mainPanelObject != null)
                {
                    Destroy(mainPanelObject);
                }
            }
            if (SceneController != null)
            {
                SceneController.Destroy();
                SceneController = null;
            }
            // The friend events are unlinked before the data they reference is destroyed.
            if (DynamicData != null)
            {
                FriendsManager.UnlinkEvents();
                DynamicData.Destroy();
            }
        }

        /// <summary>
        /// The previous friend is recorded before the current one is replaced. The flags must be
        /// set before LoadScene, because the coroutine reads isFriendModeActive to choose which
        /// data to request.
        /// </summary>
        public void VisitFriend(FriendableItem friend, ActionType actionType)
        {
            PlayerObserverData.PreviousVisitedFriend = PlayerObserverData.CurrentlyVisitingFriend;
            PlayerObserverData.CurrentlyVisitingFriend = friend;
            isNormalModeActive = false;
            isFriendModeActive = true;
            isBotFriendModeActive = friend.IsBot;
            LoadScene(LoadersManager.LoaderType.Friends);
        }

        /// <summary>
        /// Keeps the friend just left as PreviousVisitedFriend, clears the current one, and
        /// restores normal mode before reloading.
        /// </summary>
        public void GoHome()
        {
            PlayerObserverData.PreviousVisitedFriend = PlayerObserverData.CurrentlyVisitingFriend;
            PlayerObserverData.CurrentlyVisitingFriend = null;
            isFriendModeActive = false;
            isBotFriendModeActive = false;
            isNormalModeActive = true;
            LoadScene(LoadersManager.LoaderType.Default);
        }

        /// <summary>
        /// Connects to the game server named in the settings file; the server then asks for the login.
        /// </summary>
        public void OpenConnection()
        {
            // Does nothing while the dispatcher reports an open connection, so repeated calls do
            // not restart it.
            if (!RPCDispatcher.Instance.IsConnected)
            {
                RPCDispatcher.Instance.Start(Settings.ServerHost, Settings.ServerPort);
            }
        }

        /// <summary>
        /// The connection to the game server is gone: queries wait until a new login.
        /// </summary>
        public void CloseCurrentConnection()
        {
            // Only clears the flag, so the next LoadSceneCoroutine opens a connection and waits
            // for a new login.
            IsAutorisedOnServer = false;
        }

        /// <summary>
        /// The two flags act independently. Position moves to the scene background's position when
        /// one exists, and size tweaking uses the controller's own return-from-map size and time.
        /// </summary>
        public void MoveCameraToStartPosition(bool isPositionChanging, bool isSizeTweaking)
        {
            if (CameraMovementController == null)
            {
                return;
            }

            if (isPositionChanging && SceneController != null && SceneController.Background != null)
            {
                CameraMovementController.ChangeCameraPosition(SceneController.Background.transform.position);
            }

            if (isSizeTweaking)
            {
                CameraMovementController.StartCameraTweakingSizeChange(CameraMovementController.ReturningFromMapFinalTweakingSize, true, CameraMovementController.ReturningFromMapTweakingTime);
            }
        }

        #endregion

        #region Atlases and build

        /// <summary>
        /// Linear search that returns the first atlas holding the sprite, or DefaultUIAtlas when
        /// none does.
        /// </summary>
        public UIAtlas FindNGUIAtlas(string spriteName)
        {
            for (int i = 0; i < AllNGUIAtlases.Count; i++)
            {
                if (AllNGUIAtlases[i] != null && AllNGUIAtlases[i].GetSprite(spriteName) != null)
                {
                    return AllNGUIAtlases[i];
                }
            }
            return DefaultUIAtlas;
        }

        /// <summary>
        /// Returns null without an atlas, without a Texture2D on its material, or when the atlas
        /// lacks the sprite. Each call creates a new Sprite centred on its pivot.
        /// </summary>
        public Sprite CreateUnitySpriteFromUISprite(UISprite uiSprite)
        {
            var atlas = uiSprite.atlas;
            var texture = atlas != null && atlas.spriteMaterial != null ? atlas.spriteMaterial.mainTexture as Texture2D : null;
            var spriteData = atlas != null ? atlas.GetSprite(uiSprite.spriteName) : null;
            if (texture == null || spriteData == null)
            {
                return null;
            }

            // NGUI counts y from the top of the texture and Sprite.Create counts it from the
            // bottom, so y is flipped. With texture height 1024, sprite y 100 and height 50, the
            // rect's y is 1024 - 100 - 50 = 874.
            var rect = new Rect(spriteData.x, texture.height - spriteData.y - spriteData.height, spriteData.width, spriteData.height);
            return Sprite.Create(texture, rect, new Vector2(0.5f, 0.5f));
        }

        public void UnloadIntroAtlas()
        {
            // Only detaches the texture from the intro atlas's material; the atlas and material
            // objects remain.
            if (IntroAtlas != null && IntroAtlas.spriteMaterial != null)
            {
                IntroAtlas.spriteMaterial.mainTexture = null;
            }
        }

        public string GetFormatedBuildVersion()
        {
            return VersionClientBuild + " (" + InnerServerVersion + ")";
        }

        #endregion
    }
}
