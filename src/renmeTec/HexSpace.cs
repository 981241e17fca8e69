namespace renmeTec {
    /// <summary>
    /// Logical hexagon grid: its full rect of cells and whether it loops in X.
    /// </summary>
    public class HexSpace {
        readonly IRect _fullRect;
        readonly bool _cyclicX;

        public HexSpace(IRect fullRect, bool cyclicX) {
            _fullRect = fullRect;
            _cyclicX = cyclicX;
        }

        public IRect getFullRect() {
            return _fullRect;
        }

        public bool isCyclicX() {
            return _cyclicX;
        }

        /// <summary>
        /// In a looping space, wraps x into the full rect's columns (negative x too); otherwise
        /// returns the index unchanged.
        /// </summary>
        public IPoint2 normalizeIndex(IPoint2 index) {
            if(_cyclicX) {
                int w = _fullRect.size.x;
                index.x = ((index.x - _fullRect.pos.x) % w + w) % w + _fullRect.pos.x;
            }
            return index;
        }
    }
}
