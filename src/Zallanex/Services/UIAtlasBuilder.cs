/*
 * A disposable atlas builder that accepts textures one at a time.
 */
using System;
using UnityEngine;

namespace Zallanex.Services
{
    public interface IAtlasBuilder : IDisposable
    {
        void AddTexture(Texture2D texture);
    }
}
