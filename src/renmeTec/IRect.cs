namespace renmeTec {
    /// <summary>
    /// Integer rectangle: pos is its first cell, size its cell count; the far edges are exclusive.
    /// </summary>
    public struct IRect {
        public IPoint2 pos;
        public IPoint2 size;

        public IRect(IPoint2 pos, IPoint2 size) {
            this.pos = pos;
            this.size = size;
        }

        public bool IsWithin(IPoint2 p) {
            return p.x >= pos.x && p.x < pos.x + size.x && p.y >= pos.y && p.y < pos.y + size.y;
        }
    }
}
