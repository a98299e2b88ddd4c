/*
 * Randomizes a pawn's look. GenerateAppearance hides every head variant, enables one at a random
 * index with a random hair texture, paints the body skin with the same texture as that face, and
 * picks a random boots texture. SetUniform separately applies a team's uniform texture.
 */
using Assets.Content.Scripts.System;
using System.Linq;
using UnityEngine;

namespace Assets.Content.Scripts.Core.Pawn.Appearance
{
    public class PawnAppearance : MonoBehaviour
    {
        [SerializeField]
        private HeadAppearance[] _headAppearances;

        [SerializeField]
        private Renderer _bodyMesh;

        [SerializeField]
        private Texture2D[] _hairTextures;

        [SerializeField]
        private Texture2D[] _faceAndBodyWithHairTextures;

        [SerializeField]
        private Texture2D[] _faceAndBodyWithoutHairTextures;

        [SerializeField]
        private string _skinMaterialName = string.Empty;
        [SerializeField]
        private string _bootsMaterialName = string.Empty;
        [SerializeField]
        private string _uniformMaterialName = string.Empty;

        [SerializeField]
        private int _bootsTexturesMaxIndex = 8;

        private int _randomIndex;

        public void GenerateAppearance()
        {
            ResetAppearance();
            // The head step must run before the skin step, because it sets _randomIndex, which the
            // skin reads.
            ActivateRandomHeadAppearance();
            ActivateRandomBodySkinAppearance();
            ActivateRandomBootsAppearance();
        }

        public void SetUniform(int teamId)
        {
            // Renderer.materials returns the renderer's instanced materials, whose names gain "
            // (Instance)". If no name matches, Find returns null and the assignment throws.
            _bodyMesh.materials.ToList().Find(v => v.name == _uniformMaterialName + " (Instance)").mainTexture = Singleton<ApplicationController>.Instance.ContentProvider.GetPlayerModelTexture(teamId);
        }

        private void ActivateRandomHeadAppearance()
        {
            // The index is drawn from the texture count but also picks the head, so
            // _headAppearances needs at least that many entries.
            _randomIndex = Random.Range(0, _faceAndBodyWithoutHairTextures.Length);

            var hairTexture = _hairTextures[Random.Range(0, _hairTextures.Length)];
            // The same texture as the body skin, so face and body match.
            var faceTexture = _faceAndBodyWithoutHairTextures[_randomIndex];

            _headAppearances[_randomIndex].Initialize(hairTexture, faceTexture, true);
        }
        private void ActivateRandomBootsAppearance()
        {
            // Integer Random.Range excludes the maximum, so the default 8 yields boots indices 0
            // to 7.
            _bodyMesh.materials.ToList().Find(v => v.name == _bootsMaterialName + " (Instance)").mainTexture = Singleton<ApplicationController>.Instance.ContentProvider.GetPlayerBootsTexture(Random.Range(0, _bootsTexturesMaxIndex));
        }

        private void ActivateRandomBodySkinAppearance()
        {
            _bodyMesh.materials.ToList().Find(v => v.name == _skinMaterialName + " (Instance)").mainTexture = _faceAndBodyWithoutHairTextures[_randomIndex];
        }

        private void ResetAppearance()
        {
            for (var i = 0; i < _headAppearances.Length; i++)
                _headAppearances[i].Disable();
        }
    }
}
