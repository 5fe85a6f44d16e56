/*
 * Loads sprite collections through Resources from a folder chosen by size type and caches each
 * result under its name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JellyPhysics
{
    /// <summary>
    /// Loads the sprite collections by name from the folder of their size, each once.
    /// </summary>
    public class SpriteCollectionDatabase : MonoBehaviour
    {
        private readonly Dictionary<string, SpriteCollectionContainer> _collections = new Dictionary<string, SpriteCollectionContainer>();

        public SpriteCollectionContainer GetSpriteCollection(string name, CollectionSizeType sizeType)
        {
            SpriteCollectionContainer collection;
            // A load that finds nothing caches null, so that name is not looked up again.
            if (!_collections.TryGetValue(name, out collection))
            {
                collection = Resources.Load<SpriteCollectionContainer>(FolderFor(sizeType) + name);
                _collections[name] = collection;
            }
            return collection;
        }

        private static string FolderFor(CollectionSizeType sizeType)
        {
            // Any size other than Medium and Fat uses the base collections folder.
            switch (sizeType)
            {
                case CollectionSizeType.Medium:
                    return ResourceLocator.PREFABS_SPRITECOLLECTIONS_MEDIUM;
                case CollectionSizeType.Fat:
                    return ResourceLocator.PREFABS_SPRITECOLLECTIONS_FAT;
                default:
                    return ResourceLocator.PREFABS_SPRITECOLLECTIONS;
            }
        }
    }
}
