using System;
using UnityEngine;

namespace renmeTec {
    /// <summary>
    /// Управление честно-мировыми координатами
    /// 
    /// Хексагоны ориентированые вершиной ВВЕРХ
    /// </summary>
    partial class WorldSpace2D {
        /// <summary>
        /// Половинка высоты выступа
        /// </summary>
        public const float g_hexOuterCap     = 0.28867513F;
        public const float g_interHexHeight  = 0.8660254F;//Mathf.Sqrt(3f) * 0.5f;

        public static readonly Vector2[]    g_hexPoints2D = new Vector2[]{
            Vector2.right   * 0.5F + Vector2.up * 0.28867513F,
            Vector2.right   * 0.5F - Vector2.up * 0.28867513F,
            Vector2.down    * 0.57735026F,
            Vector2.left    * 0.5F - Vector2.up * 0.28867513F,
            Vector2.left    * 0.5F + Vector2.up * 0.28867513F,
            Vector2.up      * 0.57735026F,
        };

        public static float                 g_sideCY = g_interHexHeight;

        public static readonly Vector2[]    g_hexSidePoints2D = new Vector2[]{
            Vector2.right * 0.5F * 0.5F + Vector2.up * g_sideCY * 0.5F,
            Vector2.right * 0.5F,
            Vector2.right * 0.5F * 0.5F - Vector2.up * g_sideCY * 0.5F,
            Vector2.left  * 0.5F * 0.5F - Vector2.up * g_sideCY * 0.5F,
            Vector2.left  * 0.5F,
            Vector2.left  * 0.5F * 0.5F + Vector2.up * g_sideCY * 0.5F,
        };

        //----------------------------

        readonly float      _cellSizeX;     //внутренний радиус шестиугольников ~= X размер
        readonly Vector2    _cellCenter;
        readonly HexSpace   _logicSpace;

        float               _1cellSizeDY;
        float               _1cellSizeX;

        float               _cellSizeDY;    //расстояние между горизонтальными центрами косых ячеек
        float               _cellSizeOuterY;//расстояние между горизонтальными углами хексагонов (внешний радиус, безумно. NOT HEIGHT)

        Vector2             _worldOrigin;

        /// <summary>
        /// Размеры в world. Рассчитывается в конструкторе
        /// </summary>
        Vector2             _worldSize;

        /// <summary>
        /// This class keeps no camera state and does no X wrapping; worldOrigin is stored but none
        /// of the code here adds it to positions.
        /// </summary>
        public WorldSpace2D(HexSpace logicSpace, float cell_size,
                        Vector2 worldOrigin) {

            _worldOrigin = worldOrigin;

            _logicSpace = logicSpace;
            _cellSizeX = cell_size;

            _updateCellSizes();

            // Centre offset in 2D: half the cell width in X and half the corner-to-corner height
            // in Y.
            _cellCenter = new Vector2(_cellSizeX * 0.5F, _cellSizeOuterY * 0.5F);

            // The world size is not reduced for cyclic X here, unlike in the 3D WorldSpace.
            _worldSize = getBoundingBoxSize(_logicSpace.getFullRect().size);
        }
        
        public HexSpace getLogicSpace() {
            return _logicSpace;
        }

        public float GetWorldWidth() {
            return _worldSize.x;
        }
        public float GetWorldHeight() {
            return _worldSize.y;
        }
        public Vector2 getBoundingBoxSize() {
            return _worldSize;
        }

        public float GetCellSizeX() {
            return _cellSizeX;
        }
        public float GetCellSizeOuterY() {
            return _cellSizeOuterY;
        }
        public float GetCellSizeDY() {
            return _cellSizeDY;
        }
        /// <summary>
        /// Радиус описанной сферы
        /// </summary>
        public float getCellRadiusOut() {
            return _cellSizeOuterY * 0.5F;
        }
        /// <summary>
        /// Радиус вписанной сферы
        /// </summary>
        public float getCellRadiusIn() {
            return _cellSizeX * 0.5F;
        }

        /// <summary>
        /// Для размеров М х Н возвращает охватывающий прямоугольник
        /// </summary>
        /// <param name="HEX_SIZE">Размер физических (не фрустумных) гексов</param>
        public Vector2 getBoundingBoxSize(IPoint2 hexSize) {
            // Odd rows add half a cell of width once there is more than one row; the caps add
            // about 0.289 cell width to the height.
            return new Vector2( (hexSize.x + (hexSize.y > 1 ? 0.5F : 0.0F)) * _cellSizeX,
                                    hexSize.y * _cellSizeDY + g_hexOuterCap * _cellSizeX);
        }

        /// <summary>
        /// Нулевая точка мира, абсолютная координата НИЖНЕГО ЛЕВОГО угла нулевой физ. ячейки
        /// </summary>
        public Vector2 GetWorldOrigin() {
            return _worldOrigin;
        }

        /// <summary>
        /// Для обрезки левого юпера
        /// </summary>
        public void SetWorldOrigin(Vector2 w) {
            _worldOrigin = w;
        }

        /// <summary>
        /// Рассчитывает расстояние между точками.
        /// <br>Точки - текущий мир</br>
        /// </summary>
        public float calcDistance(Vector2 p1, Vector2 p2) {
            // Plain distance with no wrapping, even when the logic space loops.
            return (p1 - p2).magnitude;
        }

        /// <summary>
        /// Существует ли данная позиция в мире по логической схеме. Может не существовать в реальном мире, если закольцованный мир сдвинут
        /// </summary>
        public bool isInFullRect(Vector3 worldPos) {
            IPoint2 _;
            return world2Cell(worldPos, out _);
        }

        public bool world2Cell(Vector2 world, out IPoint2 out_index) {
            Vector2 __;
            return world2Cell(world, out out_index, out __);
        }

        /// <summary>
        /// Центрирующая смесь в центр
        /// </summary>
        public bool cellCenter2World(IPoint2 index, out Vector2 out_world) {
            bool ret = cellLeftTop2World(index, out out_world);
            out_world += _cellCenter;
            return ret;
        }

        /// <summary>
        /// Возвращает левый верхний угол и правый нижний прямоугольника в мире
        /// </summary>
        public void rect2WorldBoundingRect(IRect rect, out Vector2 out_lt, out Vector2 out_rb) {
            //size

            Vector2 size = getBoundingBoxSize(new IPoint2(rect.size.x, rect.size.y));

            //left top corner
            cellLeftTop2World(rect.pos, out out_lt);

            // A rect that starts on a shifted odd row and spans several rows grows half a cell to
            // the left to take in the unshifted rows.
            if(rect.size.y > 1 && (rect.pos.y & 1) != 0)
                out_lt.x -= _cellSizeX * 0.5F;

            //right bottom corner
            out_rb = out_lt + size;
        }

        /// <summary>
        /// Кадры в угловых точках хексагона. Меняет только первые 6
        /// </summary>
        /// <param name="index">Адрес плитки, но вершине которого производится сходство</param>
        /// <param name="out_world">Массив из 6 точек. 2D</param>
        bool hex2World(IPoint2 index, ref Vector2[] out_world) {
            // out_world must have at least 6 elements; it is left unchanged when any cell size is
            // not positive.
            if(IsValid() == false) return false;

            Vector2     ltWorld;
            cellLeftTop2World(index, out ltWorld);

            Vector2     m = _cellCenter;

            out_world[0] = ltWorld + m + g_hexPoints2D[0] * _cellSizeX;
            out_world[1] = ltWorld + m + g_hexPoints2D[1] * _cellSizeX;
            out_world[2] = ltWorld + m + g_hexPoints2D[2] * _cellSizeX;
            out_world[3] = ltWorld + m + g_hexPoints2D[3] * _cellSizeX;
            out_world[4] = ltWorld + m + g_hexPoints2D[4] * _cellSizeX;
            out_world[5] = ltWorld + m + g_hexPoints2D[5] * _cellSizeX;

            return true;
        }

        public bool IsValid() {
            return _cellSizeX > 0 && _cellSizeOuterY > 0 && _cellSizeDY> 0;
        }

        void _updateCellSizes() {
            _1cellSizeX     = 1F / _cellSizeX;
            _cellSizeDY     = _cellSizeX * g_interHexHeight;
            _1cellSizeDY    = 1F / _cellSizeDY;

            // Corner-to-corner height equals 2/sqrt(3) times the flat width.
            _cellSizeOuterY = _cellSizeX * 1.1547005F;
        }
    }
}
