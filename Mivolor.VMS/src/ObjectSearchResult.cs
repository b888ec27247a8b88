using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivolor.VMS
{
    /// <summary>
    /// Результат поиска объектов.
    /// </summary>
    [Serializable]
    public class ObjectSearchResult
    {
        #region ГЕТТЕРЫ

        /// <summary>
        /// Возвращает первый найденный фрейм.
        /// </summary>
        public Frame FirstFrame
        {
            // The constructor rejects an empty frame list, so First and Last here never throw on
            // an empty sequence.
            get { return _frames.First(); }
        }

        /// <summary>
        /// Возвращает последний найденный фрейм.
        /// </summary>
        public Frame LastFrame
        {
            get { return _frames.Last(); }
        }

        /// <summary>
        /// Возвращает начальные и конечные прямоугольники 
        /// искомых объектов на первом и последнем фрейме.
        /// </summary>
        public List<VideoAnalyticsRect> Rects
        {
            get { return _rects; }
        }

        #endregion

        #region КОНСТРУКТОРЫ

        /// <summary>
        /// Создает объект результата поиска объектов.
        /// Фреймы не должны быть равны null и коллекция не может быть пустой.
        /// </summary>
        /// <param name="frames">
        /// Фреймы.
        /// </param>
        /// <param name="rects">
        /// Пары начальных и конечных прямоугольников искомых объектов, отобранных в результирующую выборку.
        /// </param>
        public ObjectSearchResult(List<Frame> frames, List<VideoAnalyticsRect> rects)
        {
            if (frames == null)
                throw new ArgumentNullException();
            // An empty list is refused because FirstFrame and LastFrame would have no frame to
            // return.
            if (frames.Count == 0)
                throw new ArgumentException("Collection cannot be empty");

            // The caller's list is copied so later changes to it do not alter this result; the
            // rects list is kept by reference.
            _frames = new List<Frame>(frames);
            _rects = rects != null ? rects : new List<VideoAnalyticsRect>();
        }

        #endregion

        #region МЕТОДЫ

        /// <summary>
        /// Возвращает список фреймов.
        /// </summary>
        /// <returns>
        /// Список фреймов.
        /// </returns>
        public List<Frame> GetFrames()
        {
            // A new list is returned each call so callers cannot add or remove frames of the
            // result.
            return new List<Frame>(_frames);
        }

        #endregion

        #region ЗАКРЫТЫЕ ПОЛЯ

        private List<Frame> _frames;
        private List<VideoAnalyticsRect> _rects;

        #endregion
    }
}
