using System;
using System.Collections;

namespace Mivolor.VMS
{
    /// <summary>
    /// Информация о детекторе движения на камере.
    /// </summary>
    [Serializable]
    public class CameraMotionMask : ICloneable
    {
        #region ГЕТТЕРЫ И СЕТТЕРЫ

        /// <summary>
        /// Индекс детектора движения.
        /// </summary>
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Возвращает, является ли данный детектор движения полностью включенным - т.е. во все ячейки выставлен флаг.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                // Only the first RowCount × ColumnCount = 1200 bits are grid cells; the 150-byte
                // array holds exactly 1200 bits.
                for (int i = 0; i < MaskBitsCount; i++)
                {
                    if (!_bitArray.Get(i))
                        return false;
                }
                return true;
            }
        }

        #endregion

        #region КОНСТРУКТОРЫ

        /// <summary>
        /// Создает экземпляр класса, включенный во всех ячейках после создания.
        /// </summary>
        public CameraMotionMask()
        {
            // A new mask starts with every cell on, so IsDefault is true until a cell is cleared.
            _bitArray = new BitArray(MaskBitsCount, true);
        }

        /// <summary>
        /// Создает экземпляр класса с указанными параметрами.
        /// </summary>
        /// <param name="index">
        /// Индекс детектора движения.
        /// </param>
        /// <param name="maskBytes">
        /// Маска детектора движения.
        /// Массив байт не должен быть равен null, а его длина должна равняться 150.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Параметр <i>maskBytes</i> является нулевой ссылкой.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Длина массива байт, указанного параметром <i>maskBytes</i>, не равна 150.
        /// </exception>
        public CameraMotionMask(int index, byte[] maskBytes)
        {
            if (maskBytes == null)
                throw new ArgumentNullException();
            // 150 bytes × 8 = 1200 bits, one per cell of the 30 by 40 grid; any other length would
            // misalign rows.
            if (maskBytes.Length != MaskBytesLength)
                throw new ArgumentOutOfRangeException();

            _index = index;
            _bitArray = new BitArray(maskBytes);
        }

        #endregion

        #region МЕТОДЫ

        /// <summary>
        /// Возвращает, включены ли пиксели в указанной ячейке
        /// (т.е. выставлен ли флаг, соответствующий данной ячейке).
        /// </summary>
        /// <param name="row">
        /// Индекс строки.
        /// Целое число, большее или равное 0 и меньшее, чем RowCount.
        /// </param>
        /// <param name="column">
        /// Индекс столбца.
        /// Целое число, большее или равное 0 и меньшее, чем ColumnCount.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Указанные индексы выходят за границы массива.
        /// </exception>
        public bool GetAt(int row, int column)
        {
            if (row < 0 || row >= RowCount)
                throw new ArgumentOutOfRangeException("row");
            if (column < 0 || column >= ColumnCount)
                throw new ArgumentOutOfRangeException("column");

            // Cells are stored row-major: row 2, column 5 is bit 2 × 40 + 5 = 85.
            return _bitArray.Get(row * ColumnCount + column);
        }

        /// <summary>
        /// Включает или выключает указанную ячейку (т.е. выставляет или нет флаг, соответствующий данной ячейке).
        /// </summary>
        /// <param name="row">
        /// Индекс строки.
        /// Целое число, большее или равное 0 и меньшее, чем RowCount.
        /// </param>
        /// <param name="column">
        /// Индекс столбца.
        /// Целое число, большее или равное 0 и меньшее, чем ColumnCount.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Указанные индексы выходят за границы массива.
        /// </exception>
        public void SetAt(int row, int column, bool value)
        {
            if (row < 0 || row >= RowCount)
                throw new ArgumentOutOfRangeException("row");
            if (column < 0 || column >= ColumnCount)
                throw new ArgumentOutOfRangeException("column");

            _bitArray.Set(row * ColumnCount + column, value);
        }

        /// <summary>
        /// Возвращает маску детектора движения в виде массива байт.
        /// </summary>
        public byte[] GetBytes()
        {
            byte[] bytes = new byte[MaskBytesLength];
            // BitArray.CopyTo packs eight bits per byte, so 1200 bits fill exactly the 150 bytes
            // allocated.
            _bitArray.CopyTo(bytes, 0);
            return bytes;
        }

        /// <summary>
        /// Выставляет флаги всем ячейкам во всем детекторе движения.
        /// </summary>
        public void SetAll(bool value)
        {
            _bitArray.SetAll(value);
        }

        #endregion

        #region OBJECT

        /// <summary>
        /// Определяет, равно ли указанный объект текущему.
        /// </summary>
        /// <param name="obj">
        /// Объект, который следует проверить на равенство текущему объекту.
        /// </param>
        /// <returns>
        /// Значение true, если указанный объект равен текущему,
        /// в противном случае — false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            if (obj == null || GetType() != obj.GetType())
                return false;

            CameraMotionMask info = (CameraMotionMask)obj;

            // Only the mask bits are compared; Index takes no part in equality.
            for (int i = 0; i < MaskBitsCount; i++)
            {
                if (_bitArray.Get(i) != info._bitArray.Get(i))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Возвращает хэш-код объекта.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is built from the mask bits only, matching Equals.
            int hash = 17;
            for (int i = 0; i < MaskBitsCount; i++)
                hash = unchecked(hash * 31 + (_bitArray.Get(i) ? 1 : 0));
            return hash;
        }

        #endregion

        #region CLONE

        /// <summary>
        /// Создает поверхностную копию объекта.
        /// </summary>
        /// <returns>
        /// Созданный объект.
        /// </returns>
        public object Clone()
        {
            // Copying through the byte form gives the clone its own bit array, so changing cells
            // of one does not affect the other.
            return new CameraMotionMask(Index, GetBytes());
        }

        #endregion
        
        #region ЗАКРЫТЫЕ ПОЛЯ

        private int _index;
        private BitArray _bitArray;

        #endregion

        #region СТАТИЧЕСКИЕ ПОЛЯ

        public const int MaskBytesLength = 150;
        public const int RowCount = 30;
        public const int ColumnCount = 40;

        private const int MaskBitsCount = RowCount * ColumnCount;

        #endregion
    }
}
