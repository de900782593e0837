using System;
using System.Collections.Generic;

namespace coregame.engine.pathfinder.alg
{
    /// <summary>
    /// Breadth-first distance maps on a grid; a cell value is the number of steps, Wall (-1) or
    /// NoPath (-2).
    /// </summary>
    public class Wave
    {
        private const int Wall = -1;
        private const int NoPath = -2;

        /// <summary>
        /// Для карты <b>width*height</b> генерит массив, в котором задано расстояния до <b>x0</b> и <b>y0</b>
        /// с учетом препятствий. Если не дойти, то в точке останется <b>-2</b>
        /// </summary>
        /// <param name="width">Ширина поля</param>
        /// <param name="height">Высота поля</param>
        /// <param name="x0">Координата X точки назначения</param>
        /// <param name="y0">Координата Y точки назначения</param>
        /// <param name="isFreeCell">Предикат проверки прохода</param>
        /// <returns>массив расстояний</returns>
        public static int[] GenerateWave(int width, int height, int x0, int y0, Func<int, int, bool> isFreeCell)
        {
            var wave = new int[width * height];
            for (var i = 0; i < width * height; i++)
            {
                var isWall = !isFreeCell(i % width, i / width);
                wave[i] = isWall ? Wall : NoPath;
            }

            var queue = new Queue<int>();
            queue.Enqueue(x0 + width * y0);
            // The target cell gets 0 even if it is a wall, so the wave can start from a blocked
            // cell.
            wave[x0 + width * y0] = 0;
            while (queue.Count > 0)
            {
                var pos = queue.Dequeue();
                var x = pos % width;
                var y = pos / width;

                var d = wave[pos];
                // A cell is set only while it is still NoPath, so each cell is queued at most once
                // and keeps its first, shortest distance.
                if (x > 0 && wave[pos - 1] == NoPath)
                {
                    wave[pos - 1] = d + 1;
                    queue.Enqueue(pos - 1);
                }

                if (x < width - 1 && wave[pos + 1] == NoPath)
                {
                    wave[pos + 1] = d + 1;
                    queue.Enqueue(pos + 1);
                }

                if (y > 0 && wave[pos - width] == NoPath)
                {
                    wave[pos - width] = d + 1;
                    queue.Enqueue(pos - width);
                }

                if (y < height - 1 && wave[pos + width] == NoPath)
                {
                    wave[pos + width] = d + 1;
                    queue.Enqueue(pos + width);
                }
            }

            return wave;
        }

        /// <summary>
        /// Для карты <b>width*height</b> генерит массив, в котором высчитывает расстояния до ближайших
        /// точек заданных предикатом <b>isStart</b> с учетом препятствий. Если не дойти, то в точке останется <b>-2</b>
        /// </summary>
        /// <param name="width">Ширина поля</param>
        /// <param name="height">Высота поля</param>
        /// <param name="isStart">Функция для определения предиката старта</param>
        /// <param name="isWall">Функция проверки проходимости</param>
        public static int[] GenerateMultyWave(int width, int height, Func<int, int, bool> isStart, Func<int, int, bool> isWall)
        {
            var wave = new int[width * height];
            var queue = new Queue<int>();
            // All start cells are queued at distance 0 before the search, so each cell gets its
            // distance to the nearest start. Start cells are never treated as walls.
            for (var i = 0; i < width * height; i++)
            {
                var x = i % width;
                var y = i / width;
                var isStartCell = isStart(x, y);
                if (isStartCell)
                {
                    queue.Enqueue(i);
                    wave[i] = 0;
                }
                else
                {
                    var isWallCell = isWall(i % width, i / width);
                    wave[i] = isWallCell ? Wall : NoPath;
                }
            }

            while (queue.Count > 0)
            {
                var pos = queue.Dequeue();
                var x = pos % width;
                var y = pos / width;

                var d = wave[pos];
                if (x > 0 && wave[pos - 1] == NoPath)
                {
                    wave[pos - 1] = d + 1;
                    queue.Enqueue(pos - 1);
                }

                if (x < width - 1 && wave[pos + 1] == NoPath)
                {
                    wave[pos + 1] = d + 1;
                    queue.Enqueue(pos + 1);
                }

                if (y > 0 && wave[pos - width] == NoPath)
                {
                    wave[pos - width] = d + 1;
                    queue.Enqueue(pos - width);
                }

                if (y < height - 1 && wave[pos + width] == NoPath)
                {
                    wave[pos + width] = d + 1;
                    queue.Enqueue(pos + width);
                }
            }

            return wave;
        }
    }
}
