/*
 * Starts the game when the engine calls Start. It creates the data holder and shows the Loading
 * screen. In offline mode it fills the database from the offline module and raises the
 * initialization-complete event itself; otherwise it adds a ServerProvider component, configures
 * it with the UI controller and the server address, and starts it.
 */
using Assets.Content.Scripts.Core.Offline;
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.System.ServerProvider;
using UnityEngine;

namespace Assets.Content.Scripts.System
{
    /// <summary>
    /// The start of the game: it creates its parts, shows the Loading screen and starts the data
    /// initialization, from the server or, in offline mode, from the bundled teams data.
    /// </summary>
    public class ApplicationController : Singleton<ApplicationController>
    {
        [SerializeField] private UIController _uiController;
        [SerializeField] private ContentProvider _contentProvider;
        [SerializeField] private GameManager _gameManager;

        /// <summary>
        /// MenuScene.Build sets _useOfflineMode. It sets _serverAddress only when an address is
        /// given; otherwise the field keeps its initial value.
        /// </summary>
        [Header("Data")]
        [SerializeField] private bool _useOfflineMode;
        [SerializeField] private string _serverAddress = "http://localhost:8080/";

        /// <summary>
        /// Assigned only on the online path, so ServerProvider and ServerProviderSystemLogick
        /// return null in offline mode.
        /// </summary>
        private ServerProvider.ServerProvider _serverProvider;

        public ContentProvider ContentProvider { get { return _contentProvider; } }

        public DataBaseHolder DataBaseHolder { get; private set; }

        public GameManager GameManager { get { return _gameManager; } }

        public bool UseOfflineMode { get { return _useOfflineMode; } }

        public ServerProvider.ServerProvider ServerProvider { get { return _serverProvider; } }

        public IServerProviderSystemLogick ServerProviderSystemLogick { get { return _serverProvider; } }

        private void Start()
        {
            // DataBaseHolder exists before either the offline module or the server provider runs.
            DataBaseHolder = new DataBaseHolder();
            _uiController.ShowScreen(ScreenType.LoadingScreen);

            if (_useOfflineMode)
            {
                new OfflineModule().FillDatabaseHolder();
                // The ?. makes this a no-op when nothing is subscribed. The return then skips the
                // server setup.
                Singleton<EventsHolder>.Instance.ServerProviderInitializeCompliteEvent?.Invoke();
                return;
            }

            _serverProvider = gameObject.AddComponent<ServerProvider.ServerProvider>();
            // SetUp must run before Initialize, so the provider already has the UI controller and
            // the address when it starts.
            _serverProvider.SetUp(_uiController, _serverAddress);
            _serverProvider.Initialize();
        }
    }
}
