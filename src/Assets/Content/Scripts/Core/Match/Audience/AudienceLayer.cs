/*
 * Scrolls an audience material's texture in row steps that ping-pong: every _delay real-time
 * seconds the vertical offset moves one row, and after _verticalLinesCount moves the direction
 * flips. The offset is written to the Material asset itself, so every renderer using it changes.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Content.Scripts.Core.Match.Audience
{
    public class AudienceLayer : MonoBehaviour
    {
        [SerializeField]
        private Material _audienceMaterial;

        private int _currentKey;

        [SerializeField]
        private int _verticalLinesCount = 3;

        [SerializeField]
        private float _delay = 10f;

        private int _direction = 1;

        private Coroutine _layerCoroutine;

        public float Delay
        {
            get { return _delay; }
        }

        private float Step
        {
            get { return (1f / _verticalLinesCount); }
        }

        void Awake()
        {
            RunLayers();
        }

        public void RunLayers()
        {
            // Stopping first means Awake followed by a later Run leaves only one coroutine;
            // _currentKey and _direction are kept, so the cycle resumes where it was.
            Stop();
            _layerCoroutine = StartCoroutine(SetNextLayerCoroutine());
        }

        public void Stop()
        {
            if (_layerCoroutine != null)
                StopCoroutine(_layerCoroutine);
        }

        private IEnumerator SetNextLayerCoroutine()
        {
            while (true)
            {
                yield return new WaitForSecondsRealtime(_delay);

                // With three rows the offset goes +1/3, +2/3, +1, then back down to the start.
                if (_currentKey == _verticalLinesCount)
                {
                    _currentKey = 0;
                    _direction *= -1;
                }

                var newOffsetY = _audienceMaterial.mainTextureOffset.y + Step * _direction;

                _audienceMaterial.mainTextureOffset = new Vector2(_audienceMaterial.mainTextureOffset.x, newOffsetY);

                _currentKey += 1;
            }
        }

    }
}
