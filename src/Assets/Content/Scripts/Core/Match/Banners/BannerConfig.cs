/*
 * Inspector settings for one scrolling banner material: its row count, pause length and scroll
 * amount per step.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.Match.Banners
{

    [global::System.Serializable]
    public class BannerConfig
    {
        [SerializeField]
        private Material _bannerMaterial;

        [SerializeField]
        private int _verticalLinesCount = 4;

        [SerializeField]
        private float _delay = 10f;

        [SerializeField]
        private float _speed = 0.01f;

        public Material BannerMaterial
        {
            get { return _bannerMaterial; }
        }
        public int VerticalLinesCount
        {
            get { return _verticalLinesCount; }
        }
        public float Delay
        {
            get { return _delay; }
        }
        public float Speed
        {
            get { return _speed; }
        }
        public float Step
        {
            // Four rows give 0.25, used as both texture scale and pause spacing; zero rows gives
            // float infinity, not an exception.
            get { return 1f / _verticalLinesCount; }
        }
    }
}
