namespace renmeTec {
    /// <summary>
    /// Integer point, e.g. a hexagon's column (x) and row (y).
    /// </summary>
    public struct IPoint2 {
        public int x;
        public int y;

        public IPoint2(int x, int y) {
            this.x = x;
            this.y = y;
        }

        public static IPoint2 operator +(IPoint2 a, IPoint2 b) {
            return new IPoint2(a.x + b.x, a.y + b.y);
        }

        public static IPoint2 operator -(IPoint2 a, IPoint2 b) {
            return new IPoint2(a.x - b.x, a.y - b.y);
        }
    }
}
