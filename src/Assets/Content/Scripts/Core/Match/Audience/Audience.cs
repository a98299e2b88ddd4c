using UnityEngine;

namespace Assets.Content.Scripts.Core.Match.Audience
{
    [global::System.Serializable]
    public class Audience
    {
        [SerializeField]
        private AudienceLayer[] _audienceLayers;

        public void Run()
        {
            // Each layer also starts a coroutine in its own Awake; this one takes its place.
            for(var i = 0; i < _audienceLayers.Length; i++)
                _audienceLayers[i].RunLayers();
        }
    }
}
