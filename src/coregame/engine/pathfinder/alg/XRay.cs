/*
 * Line-of-sight tests on the grid. GetCellsOnRay lists the cells a segment between two cells
 * crosses, and CanRayAttack passes only if none of them is a wall. CanNapalm also fails where
 * consecutive cells step diagonally past two walls that touch at the corner.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace coregame.engine.pathfinder.alg
{
    public class XRay
    {
        public static bool CanRayAttack(int x0, int y0, int x1, int y1, Func<int, int, bool> isWall)
        {
            var cellsOnRay = GetCellsOnRay(x0, y0, x1, y1);
            return cellsOnRay.All(cell => !isWall(cell[0], cell[1]));
        }

        public static bool CanNapalm(int x0, int y0, int x1, int y1, Func<int, int, bool> isWall)
        {
            var cellsOnRay = GetCellsOnRay(x0, y0, x1, y1);
            var xx0 = cellsOnRay[0][0];
            var yy0 = cellsOnRay[0][1];
            foreach (var cell in cellsOnRay)
            {
                var xx = cell[0];
                var yy = cell[1];
                if (isWall(xx, yy)) return false;
                // For example, from (0,0) to (2,2) the cells are (0,0), (1,1), (2,2); the step to
                // (1,1) is blocked when both (0,1) and (1,0) are walls.
                if (xx0 != xx && yy0 != yy && isWall(xx0, yy) && isWall(xx, yy0)) return false;
                xx0 = xx;
                yy0 = yy;
            }

            return true;
        }

        /// <summary>
        /// Находит все ячейки отрезка
        /// </summary>
        public static List<int[]> GetCellsOnRay(int x0, int y0, int x1, int y1)
        {
            // Endpoints are swapped so x grows, so the list may run from the given end back to the
            // given start.
            if (x0 > x1)
            {
                var tmp = x0;
                x0 = x1;
                x1 = tmp;

                tmp = y0;
                y0 = y1;
                y1 = tmp;
            }

            var xx1 = x1;
            var yy1 = y1;
            x1 -= x0;
            y1 -= y0;

            // A downward segment is mirrored to positive y, and each cell is flipped back below.
            var steep = y1 < 0;
            if (steep)
                y1 = -y1;

            // Axes are swapped so y1 holds the longer span, and i walks that span one cell at a
            // time.
            var swap = x1 > y1;
            if (swap)
            {
                var tmp = x1;
                x1 = y1;
                y1 = tmp;
            }

            var result = new List<int[]>
            {
                new[] { x0, y0 }
            };
            // y1 is 0 only when both spans are 0, so the ray is the single start cell.
            if (y1 == 0)
                return result;

            for (var i = 1; i < y1; i++)
            {
                // rl..rr is the range of short-axis cells the segment covers at step i. For
                // example, (0,0) to (2,1) gives rl = 0 and rr = 1 at i = 1, so the ray is (0,0),
                // (1,0), (1,1), (2,1).
                var rl = (2 * x1 * i - x1 + y1) / (2 * y1);
                var rr = (2 * x1 * i + x1 + y1 - 1) / (2 * y1);
                for (var j = rl; j <= rr; j++)
                {
                    var xx = swap ? i : j;
                    var yy = swap ? j : i;

                    if (steep)
                        yy = -yy;

                    xx += x0;
                    yy += y0;

                    result.Add(new[] { xx, yy });
                }
            }

            result.Add(new[] { xx1, yy1 });
            return result;
        }
    }
}
