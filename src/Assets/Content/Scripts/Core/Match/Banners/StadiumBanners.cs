/*
 * Scrolls banner materials upward. Activate sets each material's vertical tiling to one row, then
 * starts a coroutine that adds Speed to each offset in turn, wrapping past 1, and pauses Delay
 * scaled seconds at row boundaries. Deactivate stops that coroutine. If _dynamicModeEnabled is
 * false, the coroutine ends at once, though the tiling is still set.
 */
using UnityEngine;
using System.Collections;
using System;


namespace Assets.Content.Scripts.Core.Match.Banners
{
    public class StadiumBanners : MonoBehaviour
    {
        [SerializeField]
        private BannerConfig[] _bannerConfigs;

        [SerializeField]
        private bool _dynamicModeEnabled;

        private Coroutine _bannersCoroutine;

        public void Activate()
        {
            Initialize();
        }

        public void Deactivate()
        {
            // A destroyed component compares as false in Unity, so a late Deactivate returns
            // before touching the coroutine.
            if (!this)
                return;

            DisableDynamicMode();
        }

        private void Initialize()
        {
            ResetTiling();
            EnableDynamicMode();
        }

        private void ResetTiling()
        {
            // Only the Y scale changes, so one row of the banner sheet shows at a time.
            for (int i = 0; i < _bannerConfigs.Length; i++)
                _bannerConfigs[i].BannerMaterial.mainTextureScale = new Vector2(_bannerConfigs[i].BannerMaterial.mainTextureScale.x, _bannerConfigs[i].Step);
        }

        private void EnableDynamicMode()
        {
            _bannersCoroutine = StartCoroutine(ChangeBannersCoroutine());
        }

        private void DisableDynamicMode()
        {
            if (_bannersCoroutine != null)
                StopCoroutine(_bannersCoroutine);
        }

        private IEnumerator ChangeBannersCoroutine()
        {
            // The flag is read only between full passes, so clearing it mid-pass still finishes
            // the pass.
            while (_dynamicModeEnabled)
            {
                for (int i = 0; i < _bannerConfigs.Length; i++)
                {
                    var newOffsetY = _bannerConfigs[i].BannerMaterial.mainTextureOffset.y + _bannerConfigs[i].Speed;

                    // With Speed 0.01, 0.995 becomes 1.005 and wraps to 0; exactly 1 is kept.
                    if (newOffsetY > 1f)
                        newOffsetY = 0f;
                    
                    _bannerConfigs[i].BannerMaterial.mainTextureOffset = new Vector2(_bannerConfigs[i].BannerMaterial.mainTextureOffset.x, newOffsetY);

                    // Pauses on a row boundary, such as 0.25 or 0.5 with four rows, also where the
                    // summed offset lands just below it. The wait holds the loop for every banner.
                    if (Math.Abs(Math.IEEERemainder(newOffsetY, _bannerConfigs[i].Step)) < 0.001f)
                    {
                        yield return new WaitForSeconds(_bannerConfigs[i].Delay);
                    }

                    // Each banner's step waits one physics step, so banners advance one after
                    // another rather than together.
                    yield return new WaitForFixedUpdate();
                }
            }
        }

    }
}
