using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Mivolor.VMS
{
    /// <summary>
    /// Методы перевода активной области и точки в координаты ПТЗ взяты из кода исходного оборудования.
    /// Из исходного кода оборудования взраты только функция TranslateRect (bbdome.c)
    /// с поправками для Selberix VMS (DebugLog, ActiveDomeRotation, List, ActiveDomePoint)
    /// все остальное очищено от лишнего.
    /// АЛГОРИТМ ДРУГОЙ.
    /// </summary>
    internal static class ActiveDomeTranslatorWithOldAlgorithm
    {
        /// <summary>
        /// Converts the centre of a rectangle on the fixed view into an absolute PTZ position by
        /// interpolating between calibration points. Returns null when fewer than two points exist
        /// or a bracketing point cannot be found.
        /// </summary>
        public static PtzAbsolutePosition? TranslateRect(RectangleF staticRect, List<ActiveDomePoint> points, ActiveDomeRotation rotation, float scaleBasis, DebugLog log = null)
        {
            // Two points are the minimum: the right and bottom searches skip the point already
            // chosen as left or top, so with one point both lines would collapse onto it.
            if (points == null || points.Count < 2)
                return null;

            // Values outside 0..100 are clamped. Zero disables the zoom factor below.
            scaleBasis = scaleBasis.LimitToRange(0, 100);

            // Only the centre of the rectangle drives pan and tilt. Its size matters only through
            // the zoom factor.
            PointF staticPosition = new PointF(staticRect.X + staticRect.Width / 2, staticRect.Y + staticRect.Height / 2);

            ActiveDomePoint leftNearestPoint = FindLeftNearestPoint(points, staticPosition);
            // The left point is passed so that it is picked as the right neighbour only when no
            // other point exists, which keeps the two interpolation ends distinct whenever
            // possible.
            ActiveDomePoint rightNearestPoint = FindRightNearestPoint(points, staticPosition, leftNearestPoint);
            ActiveDomePoint topNearestPoint = FindTopNearestPoint(points, staticPosition);
            ActiveDomePoint bottomNearestPoint = FindBottomNearestPoint(points, staticPosition, topNearestPoint);

            if (leftNearestPoint == null || rightNearestPoint == null || topNearestPoint == null || bottomNearestPoint == null)
                return null;

            // A smaller rectangle gives a larger factor, so the dome zooms in further. For
            // example, scaleBasis 50 on a 10x25 rectangle gives min(5, 2) = 2. The factor is kept
            // within 0.1..20, and it is 1 when the basis or either side is zero.
            float magicFactor = scaleBasis > 0 && staticRect.Width > 0 && staticRect.Height > 0 ? Math.Min(scaleBasis / staticRect.Width, scaleBasis / staticRect.Height).LimitToRange(0.1f, 20) : 1;

            PtzAbsolutePosition result;
            // Each mounting rotation maps the screen axes onto pan and tilt differently. Any value
            // other than the three listed rotations is treated as unrotated.
            if (rotation == ActiveDomeRotation.Degree90)
                result = TranslateRect_Degree90(leftNearestPoint, rightNearestPoint, topNearestPoint, bottomNearestPoint, staticPosition, magicFactor);
            else if (rotation == ActiveDomeRotation.Degree180)
                result = TranslateRect_Degree180(leftNearestPoint, rightNearestPoint, topNearestPoint, bottomNearestPoint, staticPosition, magicFactor);
            else if (rotation == ActiveDomeRotation.Degree270)
                result = TranslateRect_Degree270(leftNearestPoint, rightNearestPoint, topNearestPoint, bottomNearestPoint, staticPosition, magicFactor);
            else
                result = TranslateRect_None(leftNearestPoint, rightNearestPoint, topNearestPoint, bottomNearestPoint, staticPosition, magicFactor);

            if (log != null)
                log.WriteDebug(string.Format("pos.X={0:f1}, pos.Y={1:f1}, pos.W={2:f1}, pos.H={3:f1}, rotation={4}:\r\n  left.X={5:f1}, left.Pan={6:f1}, right.X={7:f1}, right.Pan={8:f1} => result.Pan={9:f1}\r\n  top.Y={10:f1}, top.Tilt={11:f1}, bottom.Y={12:f1}, bottom.Tilt={13:f1} => result.Tilt={14:f1}\r\n  top.Zoom={15:f1}, bottom.Zoom={16:f1}, factor={17:f1} => result.Zoom={18:f1}", staticPosition.X, staticPosition.Y, staticRect.Width, staticRect.Height, rotation.ToString(), 
                    leftNearestPoint.StaticX, leftNearestPoint.PtzPan, rightNearestPoint.StaticX, rightNearestPoint.PtzPan, result.Pan, 
                    topNearestPoint.StaticY, topNearestPoint.PtzTilt, bottomNearestPoint.StaticY, bottomNearestPoint.PtzTilt, result.Tilt,
                    topNearestPoint.PtzZoom, bottomNearestPoint.PtzZoom, magicFactor, result.Zoom));
            return result;
        }



        // ===========================================================================================

        /// <summary>
        /// "Вторая позиция: координаты X центра маркера (ось абцисс) линейно (прямая пропорциональная) зависят от угла вращения КВ, координаты Y центра маркера 
        ///  (ось ординат) линейно (обратно пропорциональная) зависят от угла наклона КВ по ПТЗ. При повороте КВ увеличение угла наклона ПТЗ дает увеличение координаты Y.
        ///  ZOOM не меняется по оси ординат."
        /// </summary>
        private static PtzAbsolutePosition TranslateRect_None(ActiveDomePoint leftPoint, ActiveDomePoint rightPoint, ActiveDomePoint topPoint, ActiveDomePoint bottomPoint, PointF staticPosition, float magicFactor)
        {
            PtzAbsolutePosition result = new PtzAbsolutePosition();

            // рассчитывается угол поворота из ширины кадра и поворота КВ между точками,
            if (rightPoint.StaticX == leftPoint.StaticX)
                result.Pan = leftPoint.PtzPan;
            else
            {
                // Pan wraps at 360. If the right point's pan is lower than the left's, the
                // calibration is taken to cross zero, so 360 is added to keep the interpolation
                // increasing. For example, left 350 and right 10 interpolate from 350 to 370. The
                // result is not normalised back into 0..360.
                float pan = rightPoint.PtzPan >= leftPoint.PtzPan ? rightPoint.PtzPan : rightPoint.PtzPan + 360;
                // This is linear interpolation of pan over X. Points outside the left..right range
                // extrapolate along the same line.
                result.Pan = leftPoint.PtzPan + (pan - leftPoint.PtzPan) / (rightPoint.StaticX - leftPoint.StaticX) * (staticPosition.X - leftPoint.StaticX);
            }

            if (bottomPoint.StaticY == topPoint.StaticY)
                result.Tilt = topPoint.PtzTilt;
            else
            {
                // Tilt uses the same wrap rule as pan, adding 360 when the bottom point's tilt is
                // below the top point's.
                float tilt = bottomPoint.PtzTilt >= topPoint.PtzTilt ? bottomPoint.PtzTilt : bottomPoint.PtzTilt + 360;
                result.Tilt = topPoint.PtzTilt + (tilt - topPoint.PtzTilt) / (bottomPoint.StaticY - topPoint.StaticY) * (staticPosition.Y - topPoint.StaticY);
            }

            // Масштабирование для передачи точки:
            // "Зум вычисляется только из данных вертикальных точек." 
            if (bottomPoint.StaticY == topPoint.StaticY)
                result.Zoom = topPoint.PtzZoom;
            else
                result.Zoom = ((topPoint.PtzZoom + (bottomPoint.PtzZoom - topPoint.PtzZoom) / (bottomPoint.StaticY - topPoint.StaticY) * (staticPosition.Y - topPoint.StaticY)) * magicFactor).LimitToRange(0, 100);

            return result;
        }

        /// <summary>
        /// Highly experimental method for rotating 90 degrees clockwise.
        /// 
        /// "Повернута на 90 градусов: координаты X центра маркера (ось абцисс) линейно (прямая пропорциональная) зависят от угла наклона КВ, 
        ///  координаты Y центра маркера (ось ординат) линейно (прямая пропорциональная) зависят от угла вращения КВ по ПТЗ. 
        ///  При вращении КВ увеличение угла вращения по ПТЗ дает увеличение координаты Y. Увеличение угла наклона по ПТЗ дает увеличени координаты X.
        ///  ZOOM не меняется по оси ординат."  
        /// </summary>
        private static PtzAbsolutePosition TranslateRect_Degree90(ActiveDomePoint leftPoint, ActiveDomePoint rightPoint, ActiveDomePoint topPoint, ActiveDomePoint bottomPoint, PointF staticPosition, float magicFactor)
        {
            PtzAbsolutePosition result = new PtzAbsolutePosition();

            // At 90 degrees the screen Y axis drives pan and the X axis drives tilt and zoom.
            if (bottomPoint.StaticY == topPoint.StaticY)
                result.Pan = topPoint.PtzPan;
            else
            {
                float pan = bottomPoint.PtzPan >= topPoint.PtzPan ? bottomPoint.PtzPan : bottomPoint.PtzPan + 360;
                result.Pan = topPoint.PtzPan + (pan - topPoint.PtzPan) / (bottomPoint.StaticY - topPoint.StaticY) * (staticPosition.Y - topPoint.StaticY);
            }

            if (leftPoint.StaticX == rightPoint.StaticX)
                result.Tilt = rightPoint.PtzTilt;
            else
            {
                // Here the tilt increases from the left point towards the right point, so the
                // left point is the base and the right point gets the 360 wrap.
                float tilt = rightPoint.PtzTilt >= leftPoint.PtzTilt ? rightPoint.PtzTilt : rightPoint.PtzTilt + 360;
                result.Tilt = leftPoint.PtzTilt + (tilt - leftPoint.PtzTilt) / (rightPoint.StaticX - leftPoint.StaticX) * (staticPosition.X - leftPoint.StaticX);
            }

            if (leftPoint.StaticX == rightPoint.StaticX)
                result.Zoom = rightPoint.PtzZoom;
            else
                result.Zoom = ((rightPoint.PtzZoom + (leftPoint.PtzZoom - rightPoint.PtzZoom) / (leftPoint.StaticX - rightPoint.StaticX) * (staticPosition.X - rightPoint.StaticX)) * magicFactor).LimitToRange(0, 100);

            return result;
        }

        /// <summary>
        /// "Повернута на 180 градусов: координаты X центра маркера (ось абцисс) линейно (обратно пропорциональная) зависят от угла вращения КВ, 
        ///  координаты Y центра маркера (ось ординат) линейно (обратно пропорциональная) зависят от угла наклона КВ по ПТЗ. 
        ///  При наклона КВ увеличение угла наклона по ПТЗ дает уменьшение координаты Y. Увеличение угла вращения по ПТЗ дает уменьшения координаты X.
        ///  ZOOM не меняется по оси ординат."  
        /// </summary>
        private static PtzAbsolutePosition TranslateRect_Degree180(ActiveDomePoint leftPoint, ActiveDomePoint rightPoint, ActiveDomePoint topPoint, ActiveDomePoint bottomPoint, PointF staticPosition, float magicFactor)
        {
            PtzAbsolutePosition result = new PtzAbsolutePosition();

            // рассчитывается угол поворота из ширины кадра и поворота КВ между точками,
            if (leftPoint.StaticX == rightPoint.StaticX)
                result.Pan = rightPoint.PtzPan;
            else
            {
                // At 180 degrees both axes are inverted. Pan grows from the right point towards
                // the left point, measured as the distance left of the right point.
                float pan = leftPoint.PtzPan >= rightPoint.PtzPan ? leftPoint.PtzPan : leftPoint.PtzPan + 360;
                result.Pan = rightPoint.PtzPan + (pan - rightPoint.PtzPan) / (rightPoint.StaticX - leftPoint.StaticX) * (rightPoint.StaticX - staticPosition.X);
            }

            if (topPoint.StaticY == bottomPoint.StaticY)
                result.Tilt = bottomPoint.PtzTilt;
            else
            {
                // Tilt grows upward from the bottom point, measured as the distance above the
                // bottom point.
                float tilt = topPoint.PtzTilt >= bottomPoint.PtzTilt ? topPoint.PtzTilt : topPoint.PtzTilt + 360;
                result.Tilt = bottomPoint.PtzTilt + (tilt - bottomPoint.PtzTilt) / (bottomPoint.StaticY - topPoint.StaticY) * (bottomPoint.StaticY - staticPosition.Y);
            }

            if (topPoint.StaticY == bottomPoint.StaticY)
                result.Zoom = bottomPoint.PtzZoom;
            else
                result.Zoom = ((bottomPoint.PtzZoom + (topPoint.PtzZoom - bottomPoint.PtzZoom) / (bottomPoint.StaticY - topPoint.StaticY) * (bottomPoint.StaticY - staticPosition.Y)) * magicFactor).LimitToRange(0, 100);

            return result;
        }

        /// <summary>
        /// "Повернута на 270 градусов: координаты X центра маркера (ось абцисс) линейно (обратно пропорциональная) зависят от угла наклона КВ, 
        ///  координаты Y центра маркера (ось ординат) линейно (обратно пропорциональная) зависят от угла вращения КВ по ПТЗ. 
        ///  При наклоне КВ увеличение угла вращения по ПТЗ дает уменьшения координаты Y . Увеличение угла наклона по ПТЗ дает уменьшение координаты X.
        ///  ZOOM не меняется по оси ординат."  
        /// </summary>
        private static PtzAbsolutePosition TranslateRect_Degree270(ActiveDomePoint leftPoint, ActiveDomePoint rightPoint, ActiveDomePoint topPoint, ActiveDomePoint bottomPoint, PointF staticPosition, float magicFactor)
        {
            PtzAbsolutePosition result = new PtzAbsolutePosition();

            // At 270 degrees pan follows inverted Y, from the bottom point upward. Tilt follows
            // inverted X, from the right point leftward, and zoom follows X from the left point.
            if (topPoint.StaticY == bottomPoint.StaticY)
                result.Pan = bottomPoint.PtzPan;
            else
            {
                float pan = topPoint.PtzPan >= bottomPoint.PtzPan ? topPoint.PtzPan : topPoint.PtzPan + 360;
                result.Pan = bottomPoint.PtzPan + (pan - bottomPoint.PtzPan) / (bottomPoint.StaticY - topPoint.StaticY) * (bottomPoint.StaticY - staticPosition.Y);
            }

            if (leftPoint.StaticX == rightPoint.StaticX)
                result.Tilt = leftPoint.PtzTilt;
            else
            {
                float tilt = leftPoint.PtzTilt >= rightPoint.PtzTilt ? leftPoint.PtzTilt : leftPoint.PtzTilt + 360;
                result.Tilt = rightPoint.PtzTilt + (tilt - rightPoint.PtzTilt) / (leftPoint.StaticX - rightPoint.StaticX) * (staticPosition.X - rightPoint.StaticX);
            }

            if (leftPoint.StaticX == rightPoint.StaticX)
                result.Zoom = leftPoint.PtzZoom;
            else
                result.Zoom = ((leftPoint.PtzZoom + (rightPoint.PtzZoom - leftPoint.PtzZoom) / (rightPoint.StaticX - leftPoint.StaticX) * (staticPosition.X - leftPoint.StaticX)) * magicFactor).LimitToRange(0, 100);

            return result;
        }

        /// <summary>
        /// Ищет в списке точку, которая наиболее близка к stationaryPoint с левой стороны.
        /// </summary>
        private static ActiveDomePoint FindLeftNearestPoint(List<ActiveDomePoint> points, PointF staticPosition)
        {
            ActiveDomePoint result = null;
            foreach (ActiveDomePoint p in points)
            {
                // Prefers the greatest X that is not past the target. While only points to the
                // right have been seen, it keeps moving to smaller X. If no point lies at or left
                // of the target, the leftmost point overall is returned.
                if (result == null ||
                    ((result.StaticX >= staticPosition.X && p.StaticX < result.StaticX) || (result.StaticX < staticPosition.X && p.StaticX > result.StaticX && p.StaticX <= staticPosition.X)))
                {
                    result = p;
                }
            }
            return result;
        }

        /// <summary>
        /// Ищет в списке точку, которая наиболее близка к stationaryPoint с правой стороны.
        /// </summary>
        private static ActiveDomePoint FindRightNearestPoint(List<ActiveDomePoint> points, PointF staticPosition, ActiveDomePoint lowPriorityPoint)
        {
            ActiveDomePoint result = null;
            foreach (ActiveDomePoint p in points)
            {
                // Reference comparison, so skipping the left point does not exclude a different
                // point at the same X.
                if (p == lowPriorityPoint)
                    continue;

                // Prefers the smallest X at or past the target. If none exists, the rightmost
                // point overall is returned, and the two neighbours then sit on the same side, so
                // the interpolation extrapolates.
                if (result == null ||
                    ((result.StaticX < staticPosition.X && p.StaticX > result.StaticX) || (result.StaticX >= staticPosition.X && p.StaticX < result.StaticX && p.StaticX >= staticPosition.X)))
                {
                    result = p;
                }
            }

            return result ?? lowPriorityPoint;
        }

        /// <summary>
        /// Same selection as the left search, applied to Y: the greatest Y not below the target,
        /// otherwise the smallest Y.
        /// </summary>
        private static ActiveDomePoint FindTopNearestPoint(List<ActiveDomePoint> points, PointF staticPosition)
        {
            ActiveDomePoint result = null;
            foreach (ActiveDomePoint p in points)
            {
                if (result == null ||
                    ((result.StaticY >= staticPosition.Y && p.StaticY < result.StaticY) || (result.StaticY < staticPosition.Y && p.StaticY > result.StaticY && p.StaticY <= staticPosition.Y)))
                {
                    result = p;
                }
            }
            return result;
        }


        /// <summary>
        /// Same selection as the right search, applied to Y, skipping the top point unless it is
        /// the only candidate.
        /// </summary>
        private static ActiveDomePoint FindBottomNearestPoint(List<ActiveDomePoint> points, PointF staticPosition, ActiveDomePoint lowPriorityPoint)
        {
            ActiveDomePoint result = null;
            foreach (ActiveDomePoint p in points)
            {
                if (p == lowPriorityPoint)
                    continue;

                if (result == null ||
                    ((result.StaticY < staticPosition.Y && p.StaticY > result.StaticY) || (result.StaticY >= staticPosition.Y && p.StaticY < result.StaticY && p.StaticY >= staticPosition.Y)))
                {
                    result = p;
                }
            }

            return result ?? lowPriorityPoint;
        }

    }
}
