/*
 * One selectable head variant. Initialize puts the given textures on the face and hair meshes,
 * shows the face and shows the hair only when asked; Disable hides both. The flag makes repeat
 * calls no-ops, so a second Initialize without Disable keeps the first textures.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.Pawn.Appearance
{
    [global::System.Serializable]
    public class HeadAppearance 
    {
        [SerializeField]
        private GameObject _faceGameObject;
        [SerializeField]
        private GameObject _hairGameObject;

        [SerializeField]
        private SkinnedMeshRenderer _faceMesh;
        [SerializeField]
        private SkinnedMeshRenderer _hairMesh;

        [SerializeField]
        private string _name = string.Empty;

        private bool _isInitialized;

        public void Initialize(Texture2D hairTexture, Texture2D faceTexture, bool useHairCutMesh)
        {
            if (_isInitialized)
                return;

            // Renderer.material gives this renderer its own material instance, so other heads
            // sharing the asset are untouched.
            _faceMesh.material.mainTexture = faceTexture;
            _hairMesh.material.mainTexture = hairTexture;

            _faceGameObject.SetActive(true);

            if (useHairCutMesh)
                _hairGameObject.SetActive(true);

            _isInitialized = true;
        }

        public void Disable()
        {
            if (!_isInitialized) 
                return;

            _faceGameObject.SetActive(false);
            _hairGameObject.SetActive(false);

            _isInitialized = false;
        }
    }
}
