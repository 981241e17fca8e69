using System;
using UnityEngine;

namespace renmeTec {
    public partial class WorldSpace {
        /// <summary>
        /// The cell whose hexagon holds the XZ point, and the point relative to that cell's
        /// left-top corner. Returns whether the cell, wrapped in a looping world, is in the full
        /// rect; out_index is the wrapped cell when normalizeResult is set.
        /// </summary>
        public bool world2Cell2D(Vector2 world, out IPoint2 out_index, out Vector2 out_offset, bool normalizeResult) {
            IPoint2 index = hexAt(world * _1cellSizeX, out out_offset) + _logicSpace.getFullRect().pos;
            out_offset *= _cellSizeX;

            IPoint2 normalized = _logicSpace.normalizeIndex(index);
            out_index = normalizeResult ? normalized : index;
            return _logicSpace.getFullRect().IsWithin(normalized);
        }

        /// <summary>
        /// For p in cell widths from the left-top corner of cell (0, 0): the cell whose hexagon
        /// holds p, and p relative to that cell's left-top corner. The hexagons are exactly the
        /// regions nearest to their centres, and the nearest centre lies in one of the two rows
        /// around p, each checked at the cell whose column span holds p.x.
        /// </summary>
        internal static IPoint2 hexAt(Vector2 p, out Vector2 out_offset) {
            const float centerY = 0.57735026F;
            int row = (int)Math.Floor((p.y - centerY) / g_interHexHeight);

            IPoint2 best = new IPoint2();
            float bestD = float.MaxValue;
            out_offset = Vector2.zero;
            for(int j = row; j <= row + 1; j++) {
                float shift = (j & 1) * 0.5F;
                int i = (int)Math.Floor(p.x - shift);
                Vector2 d = p - new Vector2(i + shift, j * g_interHexHeight);
                float dx = d.x - 0.5F, dy = d.y - centerY;
                if(dx * dx + dy * dy < bestD) {
                    bestD = dx * dx + dy * dy;
                    best = new IPoint2(i, j);
                    out_offset = d;
                }
            }
            return best;
        }
    }
}
