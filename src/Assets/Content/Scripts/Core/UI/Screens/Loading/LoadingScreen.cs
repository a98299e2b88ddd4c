/*
 * Shows download progress while the server provider starts, then hands over to the login screen.
 * Initialize subscribes to two events on the EventsHolder singleton and starts a looping coroutine
 * that animates a circular bar. Each download status update sets the progress bar fill and a
 * "current/total" line, with the total looked up per status indicator. When the
 * initialize-complete event fires, Close stops the coroutine, unsubscribes both handlers, closes
 * this screen and shows the login screen.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using Singleton = Assets.Content.Scripts.System.Singleton<Assets.Content.Scripts.System.EventsHolder>;

namespace Assets.Content.Scripts.Core.UI.Screens.Loading
{
    public class LoadingScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField]
        private Image _progressBarHolder;
        [SerializeField]
        private Text _progressLineHolder;

        [Header("BallBar Options")]
        [SerializeField]
        private Image _circleBarIcon;

        [SerializeField] private LocalisationController[] _localisationTexts;
        [SerializeField]
        private float _fillingStep = 0.05f;
        [SerializeField]
        private float _fillingDelay = 0.1f;

        private readonly StringBuilder progressLineContent = new StringBuilder();
        /// <summary>
        /// Totals per download indicator, indexed by the indicator's integer value, so that value
        /// must stay within 0 to 4.
        /// </summary>
        private readonly int[] _downloadStatusArgumentMaxValues = new int[5]
        {
            2,1,2,2,2
        };

        /// <summary>
        /// Kept so Close can stop the spinner; it is null when none is running.
        /// </summary>
        private Coroutine _fillingCoroutine;

        public void Initialize()
        {
            SignEvents();
            StartFillingCircleBar();
        }

        public void Close()
        {
            StopFillingCircleBar();

            // Unsubscribing here keeps later events from calling Close or UpdateStatus on a closed
            // screen.
            UnSignEvents();
            _uiController.CloseScreen();
            _uiController.ShowScreen(ScreenType.LoginScreen);
        }

        private void SignEvents()
        {
            // Close itself is the completion handler, so the screen shuts as soon as the server
            // provider reports it is initialized.
            Singleton.Instance.ServerProviderInitializeCompliteEvent += Close;
            Singleton.Instance.ServerDownloadStatusEvent += UpdateStatus;
        }

        private void UnSignEvents()
        {
            Singleton.Instance.ServerDownloadStatusEvent -= UpdateStatus;
            Singleton.Instance.ServerProviderInitializeCompliteEvent -= Close;
        }

        private void UpdateStatus(DownloadStatus downloadStatus)
        {
            var currentValue = downloadStatus.Index;
            var totalValue = _downloadStatusArgumentMaxValues[(int)downloadStatus.Indicator];
            UpdateProgressBar(currentValue, totalValue);
            UpdateProgressLine(currentValue, totalValue);
        }

        private void UpdateProgressBar(int currentValue, int totalValue)
        {
            // Multiplying by 1f forces float division, because integer division would give 0 here.
            // Example: Index 1 with a total of 2 fills half the bar, and the line shows "1/2".
            _progressBarHolder.fillAmount = currentValue / (totalValue * 1f);
        }

        private void UpdateProgressLine(int currentValue, int totalValue)
        {
            // The builder is reused, so it is emptied before each write.
            progressLineContent.Remove(0, progressLineContent.Length);
            progressLineContent.Append(currentValue.ToString());
            progressLineContent.Append("/");
            progressLineContent.Append(totalValue.ToString());
            _progressLineHolder.text = progressLineContent.ToString();
        }

        private void StartFillingCircleBar()
        {
            _fillingCoroutine = StartCoroutine(FillBarBallCoroutine());
        }

        private void StopFillingCircleBar()
        {
            if (_fillingCoroutine != null)
            {
                StopCoroutine(_fillingCoroutine);
                _fillingCoroutine = null;
            }
        }

        private IEnumerator FillBarBallCoroutine()
        {
            // Starts at 0.1 and adds _fillingStep every _fillingDelay seconds. Once the fill
            // reaches 1, the next tick sets 0, so the bar loops until stopped. With the defaults
            // of 0.05 and 0.1, a pass from 0.1 to 1 takes about 18 ticks, under two seconds.
            _circleBarIcon.fillAmount = 0.1f;
            while (true)
            {
                _circleBarIcon.fillAmount = _circleBarIcon.fillAmount < 1 ? _circleBarIcon.fillAmount + _fillingStep : 0;
                yield return new WaitForSeconds(_fillingDelay);
            }
        }
        
        private void SetLocalisationText()
        {
            if (_localisationTexts == null)
            {
                return;
            }

            for (int i = 0; i < _localisationTexts.Length; i++)
            {
                _localisationTexts[i].Initialize();
            }
        }
    }
}
