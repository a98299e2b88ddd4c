/*
 * Shows a spinning fill bar while server data is updated, and closes itself when the update ends.
 * Initialize subscribes to UpdateServerDataEvent and starts the fill coroutine. Each status other
 * than End is written in lowercase to the status text. End calls Close, which stops the coroutine,
 * reactivates the hidden objects, unsubscribes and closes the screen. _isOpened keeps a second
 * Initialize from subscribing twice or starting a second coroutine.
 */
using System;
using System.Collections;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.QuickLoading
{
    public class QuickLoadingScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;

        [Header("BallBar Options")]
        [SerializeField]
        private Image _circleBarIcon;

        [Space]
        [SerializeField]
        private Text _downloadStatus;

        [SerializeField]
        private GameObject[] _hiddenWhenLoadingGameObjects;

        /// <summary>
        /// Set at the end of Initialize and cleared in Close. It makes repeated Initialize calls do
        /// nothing until the screen is closed.
        /// </summary>
        private bool _isOpened;

        [SerializeField]
        private float _fillingStep = 0.2f;

        [SerializeField]
        private float _fillingDelay = 0.1f;

        private Coroutine _fillingCoroutine;

        public void Initialize()
        {
            if (_isOpened)
                return;

            SignEvents();

            // During start loading, the status text and the listed objects are hidden. Close
            // reactivates every listed object whether or not it was hidden.
            if (_uiController.StartLoadingIsActive)
            {
                _downloadStatus.gameObject.SetActive(false);
                HideGameObjects();
            }

            StartFillingCircleBar();

            _isOpened = true;
        }

        public void Close()
        {
            StopFillingCircleBar();
            ShowGameObjects();
            UnSignEvents();
            _uiController.CloseScreen();

            _isOpened = false;
        }

        private void OnUpdateServerData(ServerDataUpdateStatus updateStatus)
        {
            if (updateStatus != ServerDataUpdateStatus.End)
            {
                _downloadStatus.text = updateStatus.ToString().ToLower();
                return;
            }

            Close();
        }

        private void HideGameObjects()
        {
            for (int i = 0; i < _hiddenWhenLoadingGameObjects.Length; i++)
            {
                _hiddenWhenLoadingGameObjects[i].SetActive(false);
            }
        }

        private void ShowGameObjects()
        {
            for (int i = 0; i < _hiddenWhenLoadingGameObjects.Length; i++)
            {
                _hiddenWhenLoadingGameObjects[i].SetActive(true);
            }
        }

        private void SignEvents()
        {
            Singleton<EventsHolder>.Instance.UpdateServerDataEvent += OnUpdateServerData;
        }

        private void UnSignEvents()
        {
            Singleton<EventsHolder>.Instance.UpdateServerDataEvent -= OnUpdateServerData;
        }

        private void StartFillingCircleBar()
        {
            _fillingCoroutine = StartCoroutine(FillBarBallCoroutine());
        }

        /// <summary>
        /// The null check lets Close run when no coroutine is stored, and clearing the field keeps
        /// a second stop from touching a finished handle.
        /// </summary>
        private void StopFillingCircleBar()
        {
            if (_fillingCoroutine == null)
                return;

            StopCoroutine(_fillingCoroutine);
            _fillingCoroutine = null;
        }

        /// <summary>
        /// The bar starts at 0.1. On each resume it grows by _fillingStep times the current frame's
        /// deltaTime, not by the delay. With step 0.2 at 60 fps that is about 0.0033 per tick, and
        /// about ten ticks happen per second at a 0.1 s delay. Unity clamps fillAmount to 1, and
        /// the next tick resets it to 0, not 0.1.
        /// </summary>
        private IEnumerator FillBarBallCoroutine()
        {
            _circleBarIcon.fillAmount = 0.1f;
            while (true)
            {
                _circleBarIcon.fillAmount = _circleBarIcon.fillAmount < 1
                        ? _circleBarIcon.fillAmount + _fillingStep * Time.deltaTime
                        : 0;

                yield return new WaitForSeconds(_fillingDelay);
            }
        }
    }
}
