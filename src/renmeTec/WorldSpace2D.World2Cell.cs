using UnityEngine;

namespace renmeTec {
    partial class WorldSpace2D {
        /// <summary>
        /// The cell whose hexagon holds the point, unwrapped, and the point relative to that
        /// cell's left-top corner. Returns whether the cell, wrapped in a looping world, is in the
        /// full rect.
        /// </summary>
        public bool world2Cell(Vector2 world, out IPoint2 out_index, out Vector2 out_offset) {
            out_index = WorldSpace.hexAt((world - _worldOrigin) * _1cellSizeX, out out_offset)
                        + _logicSpace.getFullRect().pos;
            out_offset *= _cellSizeX;
            return _logicSpace.getFullRect().IsWithin(_logicSpace.normalizeIndex(out_index));
        }

        /// <summary>
        /// Left-top corner of the cell, placed from the world origin (the full rect's first cell)
        /// with odd rows half a cell right. Returns whether the wrapped index is in the full rect.
        /// </summary>
        public bool cellLeftTop2World(IPoint2 index, out Vector2 out_world) {
            bool ret = _logicSpace.getFullRect().IsWithin(_logicSpace.normalizeIndex(index));

            index -= _logicSpace.getFullRect().pos;

            out_world = _worldOrigin + new Vector2(_cellSizeX * index.x + _cellSizeX * (index.y & 1) * 0.5F,
                                                   _cellSizeDY * index.y);
            return ret;
        }
    }
}
