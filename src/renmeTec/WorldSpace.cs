using System;
using UnityEngine;

namespace renmeTec {
    /// <summary>
    /// Хексагоны ориентированные вершиной вверх
    /// </summary>
    public partial class WorldSpace {
        /// <summary>
        /// Половинка высоты выступа
        /// </summary>
        public const float g_hexOuterCap     = 0.28867513F;
        /// <summary>
        /// Vertical spacing between row centres per unit of cell width, sqrt(3)/2; with cell size 1
        /// the rows sit about 0.866 apart.
        /// </summary>
        public const float g_interHexHeight  = 0.8660254F;//Mathf.Sqrt(3f) * 0.5f;

        /// <summary>
        /// Same value as g_interHexHeight but static and not const, so it can be changed at
        /// runtime; the side points below are built from it once, when the type is first used.
        /// </summary>
        public static float g_sideCY = g_interHexHeight;

        //----------------------------

        readonly float      _cellSizeX;     //внутренний радиус шестиугольников ~= X размер
        readonly HexSpace   _logicSpace;

        float               _1cellSizeDY;
        float               _1cellSizeX;

        /// <summary>
        /// Камера находится слева. Т.е.
        /// При этом полуширины камеры не выходят за левый порог. 
        /// Т.е. левая часть камеры не попадает в правую часть мира
        /// <br>Нужно для отрисовки</br>
        /// </summary>
        bool                _cameraLeft;
        /// <summary>
        /// Mirror of _cameraLeft: the camera sits close enough to the right edge that its view
        /// reaches past the world's right end.
        /// </summary>
        bool                _cameraRight;

        float               _cameraX;       //абсолютная. одинакова для мира и мира экрана
        Vector3             _cellCenter;
        float               _cellSizeDY;    //расстояние между горизонтальными центрами косых ячеек
        float               _cellSizeOuterY;//расстояние между горизонтальными углами хексагонов (внешний радиус NOT HEIGHT)

        float               _halfVisibleW;
        /// <summary>
        /// Ширина видимой камерой зоны
        /// </summary>
        float               _visibleW;

        /// <summary>
        /// Размеры в world
        /// </summary>
        Vector2             _worldSize;

        /// <summary>
        /// cell_size is the flat-to-flat width of a hexagon; sizes derived from it must exist
        /// before _cellCenter and _worldSize, which read _cellSizeOuterY and _cellSizeDY.
        /// </summary>
        public WorldSpace(HexSpace logicSpace, float cell_size) {
            _logicSpace = logicSpace;
            _cellSizeX = cell_size;

            _updateCellSizes();

            // Offset from a cell's left-top corner to its centre: half the width in X and half the
            // corner-to-corner height in Z.
            _cellCenter = new Vector3(_cellSizeX * 0.5F, 0.0F, _cellSizeOuterY * 0.5F);

            _worldSize = getBoundingBoxSize(_logicSpace.getFullRect().size);
            // In a world that loops in X, half a cell of overhang from the staggered rows is
            // removed, so the last column joins the first with no gap.
            if(isCyclicX()) {
                _worldSize.x -= GetCellSizeX() * 0.5F;
            }            
        }

        /// <summary>
        /// вершины шестигранника
        /// </summary>
        public static readonly Vector3[]    g_hexPoints = new Vector3[]{
            Vector3.right   * 0.5F + Vector3.forward * 0.28867513F,
            Vector3.right   * 0.5F - Vector3.forward * 0.28867513F,
            Vector3.back    * 0.57735026F,
            Vector3.left    * 0.5F - Vector3.forward * 0.28867513F,
            Vector3.left    * 0.5F + Vector3.forward * 0.28867513F,
            Vector3.forward * 0.57735026F,
        };

        /// <summary>
        /// вершины шестигранника в плоскости XZ. g_hexPoints2D.X = value, g_hexPoints2D.Y = g_hexPoints.Z
        /// </summary>
        public static readonly Vector2[]    g_hexPoints2D = new Vector2[]{
            Vector2.right   * 0.5F + Vector2.up * 0.28867513F,
            Vector2.right   * 0.5F - Vector2.up * 0.28867513F,
            Vector2.down    * 0.57735026F,
            Vector2.left    * 0.5F - Vector2.up * 0.28867513F,
            Vector2.left    * 0.5F + Vector2.up * 0.28867513F,
            Vector2.up      * 0.57735026F,
        };

        /// <summary>
        /// Вершины для отрисовки сайдов не по вершинам для фигры шести
        /// сторонней с заранее заданными апоминантами
        /// </summary>
        public static readonly Vector3[]    g_hexSidePoints = new Vector3[]{
            Vector3.right * 0.5F * 0.5F + Vector3.forward * g_sideCY * 0.5F,
            Vector3.right * 0.5F,
            Vector3.right * 0.5F * 0.5F - Vector3.forward * g_sideCY * 0.5F,
            Vector3.left  * 0.5F * 0.5F - Vector3.forward * g_sideCY * 0.5F,
            Vector3.left  * 0.5F,
            Vector3.left  * 0.5F * 0.5F + Vector3.forward * g_sideCY * 0.5F,
        };


        public HexSpace getLogicSpace() {
            return _logicSpace;
        }

        public bool isCyclicX() {
            return _logicSpace.isCyclicX();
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
            // When there are two or more rows, odd rows are shifted half a cell, which adds 0.5
            // cell to the width. Height is rows times row spacing plus the top and bottom caps;
            // for 8x10 with cell 1 this is 8.5 by about 8.95.
            return new Vector2( (hexSize.x + (hexSize.y > 1 ? 0.5F : 0.0F)) * _cellSizeX,
                                    hexSize.y * _cellSizeDY + g_hexOuterCap * _cellSizeX);
        }

        /// <summary>
        /// Нулевая точка мира, абсолютная координата центра нулевой физ. ячейки
        /// </summary>
        public Vector3 GetWorldOrigin() {
            return Vector3.zero;
        }

        // Should be only used for initial positions
        public Vector3 normalize(Vector3 p) {
            // Wraps X into three world widths, from -width to 2*width, rather than into a single
            // width, so positions just off either edge keep their side.
            return new Vector3(_normalizeFull(p.x), p.y, p.z);
        }

        /// <summary>
        /// Используется для отрисовки. 2-мерной
        /// </summary>
        public Vector2 normalize2D(Vector2 p) {
            return new Vector2(_normalizeFull(p.x), p.y);
        }

        public Vector3 normalizeW(Vector3 p) {
            return new Vector3(_normalizeWorld(p.x), p.y, p.z);
        }

        public Vector2 normalizeW2D(Vector2 p) {
            return new Vector2(_normalizeWorld(p.x), p.y);
        }

        /// <summary>
        /// Рассчитывает расстояние между точками, учитывая закольцованность.
        /// Простой вариант: расстояние по X между вершинами закольцованного мира - наверное 2 твч
        /// </summary>
        public float calcDistance(Vector3 p1, Vector3 p2) {
            p1 = normalizeW(p1);
            // After p1 is wrapped into [0, width), p2 is moved to whichever copy lies within half
            // a world of it, so the distance takes the shorter way around the loop.
            p2 = nearestPoint(p1, p2);

            return (p1 - p2).magnitude;
        }

        /// <summary>
        /// Для cyclicX, работает в границах 2D единичного экрана
        /// </summary>
        /// <param name="baseP">Центр 2D экрана</param>
        public Vector2 nearestPoint2D(Vector2 baseP, Vector2 p) {
            if(!_logicSpace.isCyclicX()) return p;

            // Half the world width: a wrapped copy can always be found within this distance of
            // baseP as long as baseP itself lies inside the world.
            float threshold = 0.5F * _worldSize.x;

            Vector2     p1 = normalizeW(p);
            if(Math.Abs(baseP.x - p1.x) <= threshold) {
                return p1;
            }

            Vector2     p2 = p1 - new Vector2(_worldSize.x, 0.0F);
            if(Math.Abs(baseP.x - p2.x) <= threshold) {
                return p2;
            }

            Vector2     p3 = p1 + new Vector2(_worldSize.x, 0.0F);
            if(Math.Abs(baseP.x - p3.x) <= threshold) {
                return p3;
            }

            // When no copy is close enough, which can happen only if baseP lies well outside the
            // world, the point is returned unwrapped.
            return p;
        }
        public Vector3 nearestPoint(Vector3 baseP, Vector3 p) {
            if(!_logicSpace.isCyclicX()) return p;

            float threshold = 0.5F * _worldSize.x;

            Vector3     p1 = normalizeW(p);
            if(Math.Abs(baseP.x - p1.x) <= threshold) {
                return p1;
            }

            Vector3     p2 = p1 - new Vector3(_worldSize.x, 0.0F, 0.0F);
            if(Math.Abs(baseP.x - p2.x) <= threshold) {
                return p2;
            }

            Vector3     p3 = p1 + new Vector3(_worldSize.x, 0.0F, 0.0F);
            if(Math.Abs(baseP.x - p3.x) <= threshold) {
                return p3;
            }

            return p;
        }

        /// <summary>
        /// Кол-во полных прямоугольников позиции X при закольцовывании
        /// </summary>
        /// <param name="p">World coord</param>
        public int getCycleIndex(Vector3 p) {
            // Points exactly at the world width still count as cycle 0, and points beyond it as 1
            // whatever their distance; there is no -2 or 2.
            if(p.x < 0.0F)                      return -1;
            else if(p.x <= _worldSize.x)        return 0;
            else                                return 1;
        }

        /// <summary>
        /// Задает координаты XZ камеры в world space
        /// </summary>
        public void setCameraX(float x) {
            _cameraX = x;
            _onCameraChanged();
        }
        /// <summary>
        /// Позиция камеры по XZ в world space. По экрану считает, что вначале находится нулевая точка меша
        /// </summary>
        public float getCameraX() {
            return _cameraX;
        }

        /// <summary>
        /// Задает ширину видимой камерой зоны
        /// </summary>
        public void setVisibleWidth(float w) {
            _visibleW = w;
            _onCameraChanged();
        }
        public float getVisibleWidth() {
            return _visibleW;
        }

        /// <summary>
        /// Берет world position и возвращает его удаленную копию в видимой камере части.
        /// Нужно для отрисовки. Т.к. отрисовка лишь чуточку заходит за пределы камеры, чтобы имитировать непрерывность.
        /// <br>Т.о. (в регрессии зацикленности) эта мнимая позиция всегда в границах камеры. Но не всегда в границах полного мира</br>
        /// </summary>
        Vector3 world2Real(Vector3 worldPos) {
            if(!isCyclicX()) {
                return worldPos;
            } else {
                // Near the left edge, cells close to the right end are moved one world width to
                // the left so that they are drawn beside the camera's view.
                if(_cameraLeft && worldPos.x >= _worldSize.x - _halfVisibleW) {
                    return new Vector3(worldPos.x - _worldSize.x, worldPos.y, worldPos.z);
                } else if(_cameraRight && worldPos.x <= _halfVisibleW) {
                    return new Vector3(worldPos.x + _worldSize.x, worldPos.y, worldPos.z);
                }
            }

            return worldPos;
        }
        /// <summary>
        /// Берет world position и возвращает его удаленную копию в видимой камере части.
        /// Нужно для отрисовки. Т.к. отрисовка лишь чуточку заходит за пределы камеры, чтобы имитировать непрерывность.
        /// <br>Т.о. (в регрессии зацикленности) эта мнимая позиция всегда в границах камеры. Но не всегда в границах полного мира</br>
        /// </summary>
        Vector2 world2Real2D(Vector2 worldPosXZ) {
            if(!isCyclicX()) {
                return worldPosXZ;
            } else {
                if(_cameraLeft && worldPosXZ.x >= _worldSize.x - _halfVisibleW) {
                    return new Vector2(worldPosXZ.x - _worldSize.x, worldPosXZ.y);
                } else if(_cameraRight && worldPosXZ.x <= _halfVisibleW) {
                    return new Vector2(worldPosXZ.x + _worldSize.x, worldPosXZ.y);
                }
            }

            return worldPosXZ;
        }

        /// <summary>
        /// Существует ли данная позиция в полном мире по логической схеме. Может не существовать в реальном мире, если закольцованный мир сдвинут
        /// </summary>
        public bool isInFullRect(Vector3 worldPos) {
            IPoint2 _;
            return world2Cell(worldPos, out _);
        }

        public bool world2Cell2D(Vector2 world, out IPoint2 out_index, bool normalizeResult = true) {
            Vector2 __;
            return world2Cell2D(world, out out_index, out __, normalizeResult);
        }

        public bool world2Cell(Vector3 world, out IPoint2 out_index, bool normalizeResult = true) {
            Vector2 __;
            return world2Cell2D(world.ToXZ(), out out_index, out __, normalizeResult);
        }

        /// <summary>
        /// Должно вернуть правильное значение для выступающих на первом ряду плиток.
        /// Отрицательная сущность гарантированно в первого абсолютного ряда >=0
        /// 
        /// Работает даже с сильно отрицательными числами
        /// </summary>
        /// <param name="index">Адрес плитки, но вершине которого производится сходство</param>
        public bool cellLeftTop2World(IPoint2 index, out Vector3 out_world) {
            // The in-range test is made on the wrapped index, but the position below is computed
            // from the raw index, so a wrapped world still gets a position even for an index
            // outside the rect.
            bool ret = _logicSpace.getFullRect().IsWithin(_logicSpace.normalizeIndex(index));

            // Positions are measured from the full rect's origin cell, so that cell lands at world
            // X and Z of 0.
            index -= _logicSpace.getFullRect().pos;

            // The index.y & 1 test shifts odd rows half a cell right, and it works for negative
            // rows too, since the AND looks at two's complement bits. For example, index (2,3)
            // with cell 1 gives x 2.5 and z about 2.598.
            out_world = normalize(new Vector3(  _cellSizeX * index.x + _cellSizeX * (index.y & 1) * 0.5F, 
                                                0.0F,
                                                _cellSizeDY * index.y));
            
            return ret;
        }

        /// <summary>
        /// Должно вернуть правильное значение для выступающих на первом ряду плиток.
        /// Отрицательная сущность гарантированно в первого абсолютного ряда >=0
        /// 
        /// Работает даже с сильно отрицательными числами
        /// </summary>
        /// <param name="index">Адрес плитки, но вершине которого производится сходство</param>
        public bool cellLeftTop2World2D(IPoint2 index, out Vector2 out_world) {
            bool ret = _logicSpace.getFullRect().IsWithin(_logicSpace.normalizeIndex(index));

            index -= _logicSpace.getFullRect().pos;

            out_world = normalize2D(new Vector2(_cellSizeX * index.x + _cellSizeX * (index.y & 1) * 0.5F, 
                                                _cellSizeDY * index.y));
            
            return ret;
        }
        
        /// <summary>
        /// Центрирующая смесь в центр
        /// </summary>
        public bool cellCenter2World(IPoint2 index, out Vector3 out_world) {
            bool ret = cellLeftTop2World(index, out out_world);

            out_world += _cellCenter;
            
            return ret;
        }
        public bool cellCenter2World2D(IPoint2 index, out Vector2 out_world) {
            bool ret = cellLeftTop2World2D(index, out out_world);

            out_world += _cellCenter.ToXZ();
            
            return ret;
        }

        /// <summary>
        /// Возвращает левый верхний угол и правый нижний прямоугольника в цилиндрическом пр-нстве
        /// </summary>
        public void rect2WorldBoundingRect(IRect rect, out Vector3 out_lt, out Vector3 out_rb) {
            //size

            Vector2 size = getBoundingBoxSize(new IPoint2(rect.size.x, rect.size.y));

            //left top corner
            cellLeftTop2World(rect.pos, out out_lt);

            // If the rect starts on an odd, shifted row and spans more than one row, the even rows
            // below it stick out half a cell further left, so the corner is moved back to cover
            // them.
            if(rect.size.y > 1 && (rect.pos.y & 1) != 0)
                out_lt.x -= _cellSizeX * 0.5F;

            //right bottom corner
            out_rb = out_lt + size.ToX0Z();
        }

        /// <summary>
        /// Кадры в угловых точках хексагона. Меняет только первые 6
        /// </summary>
        /// <param name="index">Адрес плитки, но вершине которого производится сходство</param>
        /// <param name="out_world">Массив из 6 точек</param>
        bool hex2World(IPoint2 index, ref Vector3[] out_world) {
            // The caller must supply an array of at least 6 elements; nothing is written when the
            // sizes are not positive.
            if(IsValid() == false) return false;

            Vector3     ltWorld;
            cellLeftTop2World(index, out ltWorld);

            Vector3     m = _cellCenter;

            out_world[0] = ltWorld + m + g_hexPoints[0] * _cellSizeX;
            out_world[1] = ltWorld + m + g_hexPoints[1] * _cellSizeX;
            out_world[2] = ltWorld + m + g_hexPoints[2] * _cellSizeX;
            out_world[3] = ltWorld + m + g_hexPoints[3] * _cellSizeX;
            out_world[4] = ltWorld + m + g_hexPoints[4] * _cellSizeX;
            out_world[5] = ltWorld + m + g_hexPoints[5] * _cellSizeX;

            return true;
        }

        /// <summary>
        /// Кадры в угловых точках хексагона. Меняет только первые 6
        /// </summary>
        /// <param name="index">Адрес плитки, но вершине которого производится сходство</param>
        /// <param name="out_world">Массив из 6 точек</param>
        bool hex2World2D(IPoint2 index, ref Vector2[] out_world) {
            if(IsValid() == false) return false;

            Vector2 ltWorld;
            cellLeftTop2World2D(index, out ltWorld);

            Vector2 m = _cellCenter.ToXZ();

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

        /// <summary>
        /// 
        /// Используется при world2Real
        /// 
        /// http://stackoverflow.com/questions/707370/clean-efficient-algorithm-for-wrapping-integers-in-c-similar-to-the-modulo-o
        ///         
        /// Нормализация работает корректно при сильно отрицательных значениях
        /// </summary>
        float _normalizeWorld(float x) {
            // Wraps into [0, width). The modulo result in C# has the sign of x, so a negative x
            // needs width added back; for width 10, x = -23 gives -3 + 10 = 7.
            if(_logicSpace.isCyclicX()) {
                float width   = _worldSize.x;
                float min     = 0.0F;
                float max     = 0.0F + width;

                if(x < min) x = ((x - min) % width) + min + width;
                // Reached both for large x and for a value that landed exactly on width after the
                // first step; the second modulo maps it to 0.
                if(x >= max) x = ((x - min) % width) + min;
            }

            return x;
        }

        /// <summary>
        /// 
        /// Используется для установления слишком маленьких для работы значений
        /// 
        /// http://stackoverflow.com/questions/707370/clean-efficient-algorithm-for-wrapping-integers-in-c-similar-to-the-modulo-o
        /// 
        /// Нормализация работает корректно при сильно отрицательных значениях
        /// </summary>
        float _normalizeFull(float x) {
            if(_logicSpace.isCyclicX()) {
                // The same wrapping applied over [-width, 2*width). With width 10, x = 25 becomes
                // ((25+10) % 30) - 10 = -5.
                float width   = _worldSize.x * 3.0F;
                float min     = -_worldSize.x;
                float max     = +_worldSize.x * 2.0F;

                if(x < min) x = ((x - min) % width) + min + width;
                if(x >= max) x = ((x - min) % width) + min;
            }

            return x;
        }
        /// <summary>
        /// Должна вызываться при любом изменении cameraX или worldViewSize
        /// </summary>
        void _onCameraChanged() {
            // Both flags depend on the world size and on the visible width as well as on the
            // camera X; any setter of these must call this method.
            _halfVisibleW      = _visibleW * 0.5F;

            _cameraLeft  = _cameraX <= _halfVisibleW;
            _cameraRight = _cameraX >= _worldSize.x - _halfVisibleW;
        }

        void _updateCellSizes() {
            _1cellSizeX     = 1F / _cellSizeX;
            _cellSizeDY     = _cellSizeX * g_interHexHeight;
            _1cellSizeDY    = 1F / _cellSizeDY;

            // Distance between opposite corners equals 2/sqrt(3) times the flat width, about
            // 1.1547; for cell 1 that is about 1.155.
            _cellSizeOuterY = _cellSizeX * 1.1547005F;
        }
    }
}
