using System.Collections.Generic;
using UnityEngine.Tilemaps;
using System;
using Random = UnityEngine.Random;

namespace UnityEngine
{
    /// <summary>
    /// A Tile used to create 2D tilemaps with automatic Sprite selection based on the RuleTile's defined RuleTile.List.
    /// </summary>
    public class RuleTile<T> : RuleTile
    {
        /// <summary>
        /// Rules read neighbour values from T. It is sealed so subclasses cannot change the
        /// neighbour type.
        /// </summary>
        public sealed override Type m_NeighborType => typeof(T);
    }

    /// <summary>
    /// A Tile used to create Isometric Tilemaps with automatic Sprite selection based on the IsometricRuleTile's defined RuleTile.List.
    /// </summary>
    public class IsometricRuleTile<T> : IsometricRuleTile
    {
        /// <summary>
        /// Same neighbour typing as RuleTile&lt;T&gt;, for isometric tiles.
        /// </summary>
        public sealed override Type m_NeighborType => typeof(T);
    }

    /// <summary>
    /// A Tile used to create HexagonalTilemaps with automatic Sprite selection based on the HexagonalRuleTile's defined RuleTile.List.
    /// </summary>
    public class HexagonalRuleTile<T> : HexagonalRuleTile
    {
        /// <summary>
        /// Same neighbour typing as RuleTile&lt;T&gt;, for hexagonal tiles.
        /// </summary>
        public sealed override Type m_NeighborType => typeof(T);
    }
}
