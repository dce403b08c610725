/*
 * Adds an empty RuleTile subclass creatable as an asset from the editor menu.
 */
using UnityEngine;

namespace UnityEngine {
    [CreateAssetMenu(fileName = "New Isometric Rule Tile", menuName = "Tiles/Isometric Rule Tile")]
    [System.Serializable]
    public class IsometricRuleTile : RuleTile {}
}
